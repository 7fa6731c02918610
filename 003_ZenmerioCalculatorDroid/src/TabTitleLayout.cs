/*
 * Builds one tab's header as a horizontal row holding the tab's icon and, depending on the global
 * TabBarTabType setting, a white text label. The constructor registers for settings notifications,
 * adds the icon, and applies the current settings only if they have loaded. Later tab-bar display
 * or title-size notifications re-apply the mode through UpdateState. OnMeasure turns the supplied
 * minimum width, which includes the parent's padding, into this view's own minimum. The observer
 * registrations are dropped when the view leaves its window.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Debugging; using UnhandledException=System.Exception;

using Zenmerio.Common;
using Zenmerio.Common.Graphics.Tabs; using Tab = Zenmerio.Common.Tabs.Tab;
using Zenmerio.Common.Notifications;
using Android.Views.InputMethods;
using Android.Graphics.Drawables.Shapes;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Droid
{
    public class TabTitleLayout : LinearLayout
    {
        #region  ctor

        public TabTitleLayout(Context context, Tab tab, int minWidth) : base(context)
        {
            _Tab = tab;

            Orientation = global::Android.Widget.Orientation.Horizontal;
            // FrameLayout parameters: the width wraps the icon and label, and the height fills the
            // parent.
            var paramms = new FrameLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.FillParent);
            LayoutParameters = paramms;
            SetVerticalGravity(GravityFlags.CenterVertical);
            SetHorizontalGravity(GravityFlags.CenterHorizontal);

            _MinWidthIncludingParentPadding = minWidth;

            BecomeNotificationObserver();

            // The icon must exist before UpdateState runs, because every mode it handles sets the
            // icon's visibility.
            AddIcon();

            // When settings are not loaded yet, only the icon is shown until a settings
            // notification arrives. The header reads the global settings, so their load counts,
            // not the window's.
            GlobalCalculatorSettings s = GlobalCalculatorSettings.G;
            if (s.HaveLoaded)
            {
                UpdateState(s);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Supplies the icon's tab type and the label text.
        /// </summary>
        Tab _Tab { get; set; }
        ImageView _ImageView
        {
            get;
            set;
        }
        TextView _TextView
        {
            get;
            set;
        }
        float _MinWidthIncludingParentPadding
        {
            get;set;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Recomputed on every measure pass, so it follows the parent's current padding. For
        /// example, a 200 px minimum with 10 px padding on each side sets 180, and the cast drops
        /// any fraction.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var parentView = Parent as View;
            float parentPadding;
            if (parentView == null)
            {
                parentPadding = 0;
            }
            else
            {
                parentPadding = parentView.PaddingLeft + parentView.PaddingRight;
            }
            float minWidth = _MinWidthIncludingParentPadding;
            float minWithout = minWidth - parentPadding;
            SetMinimumWidth((int)minWithout);
            
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Icon-only mode removes the label, text-left-of-icon adds it and text alone adds it and
        /// hides the icon; each call can be repeated safely because each checks the current label first.
        /// </summary>
        public void UpdateState(GlobalCalculatorSettings s)
        {
            switch (s.TabBarTabType)
            {
                case TabBarTabType.IconOnly:
                    {
                        RemoveTextView();
                        _ImageView.Visibility = ViewStates.Visible;
                        break;
                    }
                case TabBarTabType.TextLeftOfIcon:
                    {
                        AddTextView();
                        _ImageView.Visibility = ViewStates.Visible;
                        break;
                    }
                case TabBarTabType.Text:
                    {
                        AddTextView();
                        _ImageView.Visibility = ViewStates.Gone;
                        break;
                    }
                default:
                    {
                        // An unrecognized tab type reaches the debug breakpoint and leaves the
                        // icon and label as they were.
                        CommonDebug.BreakPoint(string.Empty, new NotImplementedException());
                        break;
                    }
            }
        }

        /// <summary>
        /// Notifications whose sender is not the global settings are ignored.
        /// </summary>
        void UpdateState(Notification n)
        {
            object o = n.Sender;
            var settings = o as GlobalCalculatorSettings;
            if (settings == null)
            {
                return;
            }
            UpdateState(settings);
        }
        
        public void BecomeNotificationObserver()
        {
            var nc = NotificationCenter.DefaultCenter;
            // Both keys run the same update. Because AddTextView returns early when a label
            // exists, a title-size notification does not rebuild an existing label.
            nc.AddObserver(this, NotificationKey.TabBarTabDisplayChanged, n => UpdateState(n));
            nc.AddObserver(this, NotificationKey.TabTitleSizeChanged, n => UpdateState(n));
        }
        
        protected override void OnDetachedFromWindow()
        {
            // One call drops both registrations. They are made only in the constructor, so a view
            // that is re-attached later receives no further updates.
            NotificationCenter.DefaultCenter.RemoveObserver(this);
            base.OnDetachedFromWindow();
        }

        public void AddIcon()
        {
            var tab = _Tab;
            TabType n = tab.TabType;

            int resourceID = TabAdditions.AndroidResourceID(n);

            // -1 means there is no resource for this tab type, so the calculator icon is used
            // instead.
            if (resourceID == -1)
            {
                resourceID = TabAdditions.AndroidResourceID(TabType.Calculator);
            }

            Context context = Context;
            var imageView = new ImageView(context);
            imageView.SetImageResource(resourceID);

            _ImageView = imageView;
            // The icon is added first, so any label appended later follows it in the row.
            AddView(imageView);
        }

        
        public void AddTextView()
        {
            TextView tv = _TextView;
            if (tv == null)
            {
                Tab t = _Tab;
                String name = t.DisplayString;
                Context context = Context;
                tv = new TextView(context);
                tv.Text = name;
                tv.SetTextColor(global::Android.Graphics.Color.White);

                // Names over 12 characters use 14sp and others use 18sp; a 13-character name gets
                // 14sp.
                int textSize = (name.Length > 12) ? 14 : 18;
                tv.SetTextSize(ComplexUnitType.Sp, textSize);

                var paramz = new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                DisplayMetrics metrics = Resources.DisplayMetrics;
                float dpi = metrics.Xdpi;
                // A left padding of 0.04 inch in pixels separates the label from the icon; at an
                // Xdpi of 320 that is 12.8 before RoundToInt.
                int pad = (dpi * 0.04f).RoundToInt();
                tv.SetPadding(pad, 0,0,0);
                tv.Gravity = GravityFlags.CenterVertical;
                AddView(tv, paramz);
                _TextView = tv;
            }
        }
        /// <summary>
        /// Does nothing when no label is shown, so icon-only mode can be applied repeatedly.
        /// </summary>
        public void RemoveTextView()
        {
            TextView tv = _TextView;
            if (tv != null)
            {
                RemoveView(tv);
                _TextView = null;
            }
        }

        #endregion
    }
}
