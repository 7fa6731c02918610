// Stand-in for Android.Animation: animators that jump to their end value when started (the property
// named on the target is set by reflection, as ObjectAnimator finds its setter) and then tell their
// listeners the animation started and ended.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Animation
{
	public abstract class Animator : Java.Lang.Object
	{
		public interface IAnimatorListener
		{
			void OnAnimationStart (Animator animation);
			void OnAnimationEnd (Animator animation);
			void OnAnimationCancel (Animator animation);
			void OnAnimationRepeat (Animator animation);
		}

		readonly List<IAnimatorListener> _Listeners = new List<IAnimatorListener> ();

		public long Duration { get; protected set; } = 300;
		public bool IsRunning { get; protected set; }
		public bool IsStarted { get; protected set; }
		public IList<IAnimatorListener> Listeners => _Listeners;

		public void AddListener (IAnimatorListener listener) => _Listeners.Add (listener);
		public void RemoveListener (IAnimatorListener listener) => _Listeners.Remove (listener);

		public virtual Animator SetDuration (long duration)
		{
			if (duration < 0)
				throw new ArgumentException ("Animators cannot have negative duration: " + duration);
			Duration = duration;
			return this;
		}

		public virtual void SetTarget (Java.Lang.Object target) { }

		/// <summary>Jumps to the end: applies the end value, then start and end reach every listener.</summary>
		public virtual void Start ()
		{
			IsStarted = true;
			foreach (var l in _Listeners.ToList ())
				l.OnAnimationStart (this);
			ApplyEnd ();
			IsStarted = false;
			foreach (var l in _Listeners.ToList ())
				l.OnAnimationEnd (this);
		}

		protected abstract void ApplyEnd ();

		public virtual void Cancel ()
		{
			foreach (var l in _Listeners.ToList ())
				l.OnAnimationCancel (this);
		}

		public virtual void End () => Start ();
	}

	public class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
	{
		public virtual void OnAnimationStart (Animator animation) { }
		public virtual void OnAnimationEnd (Animator animation) { }
		public virtual void OnAnimationCancel (Animator animation) { }
		public virtual void OnAnimationRepeat (Animator animation) { }
	}

	public class ObjectAnimator : Animator
	{
		ObjectAnimator (Java.Lang.Object target, string propertyName, float [] values)
		{
			Target = target;
			PropertyName = propertyName;
			Values = values;
		}

		public Java.Lang.Object Target { get; private set; }
		public string PropertyName { get; }
		public float [] Values { get; }

		public static ObjectAnimator OfFloat (Java.Lang.Object target, string propertyName, params float [] values)
			=> new ObjectAnimator (target, propertyName, values);

		public new ObjectAnimator SetDuration (long duration)
		{
			base.SetDuration (duration);
			return this;
		}

		public override void SetTarget (Java.Lang.Object target) => Target = target;

		/// <summary>Sets the float property of that name (any case); a target without one is left alone, as Android only logs it.</summary>
		protected override void ApplyEnd ()
		{
			if (Target == null || Values.Length == 0)
				return;
			var property = Target.GetType ().GetProperties (BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault (p => string.Equals (p.Name, PropertyName, StringComparison.OrdinalIgnoreCase) && p.PropertyType == typeof (float) && p.CanWrite);
			property?.SetValue (Target, Values [Values.Length - 1]);
		}
	}
}
