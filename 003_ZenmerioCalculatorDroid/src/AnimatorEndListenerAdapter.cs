/*
 * Runs a given action when an animation ends and ignores the other listener callbacks. A null
 * action is skipped, and the action can be changed before the end fires.
 */
using System;

using Android.Animation;


namespace Zenmerio.Calculator.Droid
{
    public class AnimatorEndListenerAdapter : AnimatorListenerAdapter
    {
        public AnimatorEndListenerAdapter(Action notify) 
        {
            NotifyAction = notify;
        }
        
        public Action NotifyAction { get; set; }
        
        public override void OnAnimationEnd(Animator animation)
        {
            if (NotifyAction != null)
            {
                NotifyAction();
            }
        }
    }
}
