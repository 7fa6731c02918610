/*
 * Lets a core element tree add and remove native child views of this Android layout at run time,
 * either as ready-made views or as core elements that a factory first turns into native trees. The
 * constructors only pass their arguments to the base layout.
 */
using System;
using Android.Views;
using Android.Content;
using Android.Util;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidMutableElementParentLayout : AndroidElementParentLayout, IMutableNativeElementParent<View, ViewGroup>
	{
		public AndroidMutableElementParentLayout (Context context) : base (context){
		}

		public AndroidMutableElementParentLayout (Context context, IAttributeSet attrs) : base(context,attrs){
		}

		public AndroidMutableElementParentLayout (Context context, IAttributeSet attrs, int defStyle) : base(context,attrs,defStyle){
		}

		public AndroidMutableElementParentLayout (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference,transfer){

		}

		public void AddNativeChild (View child){
			(child.Parent as ViewGroup)?.RemoveView(child);
			AddView(child);
		}

		public void AddNativeChild (IElement coreChild){
			AndroidTreeFactory factory = AndroidTreeFactory.Factory;
			View newChild = factory.CreateAndAddGenericNativeTree(coreChild, this);
			// Once the factory returns the new view, its layout params are set from its model.
			newChild.UpdateLayoutParamsFromModel();
		}
		public void RemoveNativeChild (View child){
			RemoveView(child);
		}

		public bool RemoveNativeChild (IElement coreChild){
			// Removal by core element is handed to a shared helper, and its bool result is
			// returned unchanged.
			return IMutableNativeElementParentAdditions.RemoveNativeChildImplementation(this,coreChild);
		}
	}
}
