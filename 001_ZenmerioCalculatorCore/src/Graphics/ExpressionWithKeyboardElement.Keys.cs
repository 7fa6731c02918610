/*
 * Holds the shared behavior of a view that places an editable expression display above a keyboard.
 * It builds the display element from the current expression's UI state, splits the assigned height
 * between the display and the keyboard, and finds and relabels keys. The constructor runs
 * Initialize, and CreateChildren turns the context's current expression into Display. The layout
 * methods read the measured sizes of Display and the keyboard, so both must already be measured.
 * Subclasses can change the factory, the style sheet, the display frame and the equals-key text
 * through the virtual members.
 */
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{

    public abstract partial class ExpressionWithKeyboardElement
    {



        public ExpressionWithKeyboardElement(ICurrentExpressionContext context)  : base(context)
        {
            this.Initialize(context);
        }



        public IElement OverlayElement { get; set; }

        /// <summary>
        /// Because of the as-cast, this is null when the context is not an
        /// EditableExpressionContext.
        /// </summary>
        private EditableExpressionContext EditableExpressionContext => this.Context as EditableExpressionContext;

        public IExpressionElement Display { get; set; }



        /// <summary>
        /// Plain text expressions unless a subclass builds another kind.
        /// </summary>
        protected virtual AbstractExpressionElementFactory GetExpressionElementFactory() => new TextExpressionElementFactory();

        /// <summary>
        /// Applied to every state before an element is built from it or updated with it.
        /// </summary>
        public abstract IStyleSheet GetStyleSheet();



        public void CreateChildren(ICurrentExpressionContext context)

        {

            var expr = context.GetCurrentExpression();

            var display = expr.GetDisplay();

            if (display == null)

            {

                display = expr.GetDisplay();

            }



            CreateDisplay(display);

        }



        public virtual IExpressionElement CreateDisplay(AbstractExpressionUIState state)

        {

            // Each call replaces Display; subclasses that override CreateDisplay assign it
            // themselves.
            Display = this.CreateExpressionElement(state);



            return Display;

        }

        public virtual IExpressionElement CreateExpressionElement(AbstractExpressionUIState state)

        {

            var styleSheet = this.GetStyleSheet();



            styleSheet.Apply(state);



            var factory = this.GetExpressionElementFactory();



            var editableContext = this.EditableExpressionContext;



            var direction = ExpressionScrollDirection;

            // The new element scrolls in the direction given by ExpressionScrollDirection, accepts
            // every kind of touch handling and takes this view as its parent.
            var ret = factory.CreateGenericExpressionElement(

                state: state,

                context: editableContext,

                direction: direction,

                touchHandling: ExpressionTouchHandlings.All,

                parent: this

                );



            var expr = editableContext.GetCurrentExpression();

            CalculatorThreadInfo.IsMainThread();

            expr.NotifyChangesFrontEndOnly();



            return ret;

        }



        /// <summary>
        /// By default this is the display's measured height, so Display must exist and have been
        /// measured before the layout methods run.
        /// </summary>
        protected virtual float DisplayHeight(SizeF assigned) => Display.Measured.Height;



        public virtual float KeyboardMaxHeight(SizeF assigned)

        {

            var height = assigned.Height;

            var displayHeight = this.DisplayHeight(assigned);

            // All of the assigned height not taken by the display. For example, 800 assigned minus
            // a 200 display leaves 600.
            var keyboardHeight = height - displayHeight;

            return keyboardHeight;

        }



        public virtual float KeyboardHeight(SizeF assigned)

        {

            var ret = this.KeyboardMaxHeight(assigned);



            var keyboardPreferredSize = Keyboard.Measured;

            // The keyboard gets the smaller of its preferred height and the room left. With 600
            // free, a keyboard that prefers 450 takes 450, and one that prefers 700 is limited to
            // 600.
            if (keyboardPreferredSize.Height < ret)

            {

                ret = keyboardPreferredSize.Height;

            }



            return ret;

        }



        /// <summary>
        /// Uses this element's own Height rather than assigned.Height, so the keyboard sits at the
        /// bottom of the arranged element.
        /// </summary>
        protected float YKeyboardTop(SizeF assigned) => Height - KeyboardHeight(assigned);



        protected virtual RectangleF DisplayFrame(SizeF assigned)

        {

            var displayHeight = DisplayHeight(assigned);



            var kbdYTop = YKeyboardTop(assigned);

            var selfWidth = Width;



            // The display sits directly above the keyboard and spans the full width. For example,
            // a Height of 800, a 450 keyboard and a 200 display give y = 150.
            var y = kbdYTop - displayHeight;

            const float x = 0;



            var displayFrame = new RectangleF(x, y, selfWidth, displayHeight);



            return displayFrame;



        }



        public override void Measure(SizeF available)

        {

            base.Measure(available);

        }



        #region Programmable Keys



        #region Keyboard



        #region Key States



        string EqualsRightParenKeyBitmapFilename(EqualsRightParenKeyState state)

        {

            switch (state)

            {

                case EqualsRightParenKeyState.Equals:

                    return "buttonBTall";



                default:  //Most likely right paren

                    return "buttonc";



            }

        }





        string OperatorKeyFilename(bool programming)

        {

            // Programming mode uses its own operator key image.
            var filename = programming ? "buttonq" : "buttona";

            return filename;

        }



        string EqualsRightParenKeyBitmapPath(EqualsRightParenKeyState state)

        {

            var fn = EqualsRightParenKeyBitmapFilename(state);

            // The file name is turned into a dotted resource path under KeyboardLayouts.Images.
            var path = $"KeyboardLayouts.Images.{fn}";



            return path;

        }



        #endregion



        #region Key Text



        /// <summary>
        /// ")" while a parenthesis is open, "=" otherwise, unless a subclass labels the key its own way.
        /// </summary>
        public virtual string EqualsRightParenKeyText(EqualsRightParenKeyState state) => state == EqualsRightParenKeyState.RightParen ? ")" : "=";



        /// <summary>
        /// Collects the label EqualsRightParenKeyText gives for each enum value, so it follows any
        /// override in a subclass. The base version yields "=" and ")", and the set removes
        /// duplicate labels.
        /// </summary>
        public HashSet<string> PossibleEqualsRightParenKeyTexts

        {

            get

            {

                var ret = new HashSet<string>();



                var enumTypes = Enum.GetValues(typeof(EqualsRightParenKeyState));



                foreach (EqualsRightParenKeyState enumValue in enumTypes)

                {

                    var text = EqualsRightParenKeyText(enumValue);



                    ret.Add(text);

                }


                return ret;

            }

        }



        #endregion



        #region Get Keys



        /// <summary>
        /// Scans the keyboard's buttons in order and returns the first one that matches. It returns
        /// null when there is no keyboard element or no button matches, and a miss also calls the
        /// not-found debug hook.
        /// </summary>
        public ButtonElement FirstButton(Func<ButtonElement, bool> condition)

        {


            ButtonElement ret = null;

            var kbdElement = this.KeyboardElement;



            if (kbdElement != null)

            {



                var buttons = kbdElement.Buttons;

                var texts = this.PossibleEqualsRightParenKeyTexts;

                ret = buttons.FirstOrDefault(b => condition(b));

            }



            if (ret == null)

            {

                CommonDebug.NotFoundBreakPoint();

            }



            return ret;

        }



        public ButtonElement EqualsRightParenButton

        {

            get

            {

                var texts = this.PossibleEqualsRightParenKeyTexts;



                // The key is matched against every label it could carry, so it is found whichever
                // state it currently shows.
                var ret = FirstButton(b => texts.Contains(b.Text));



                return ret;

            }

        }



        public ButtonElement EButton

        {

            get

            {

                // This key is found by a label that starts with "e ".
                var ret = FirstButton(b => b.Text.StartsWith("e "));



                return ret;

            }

        }

        #endregion
        #region Update Keys



        public void UpdateCurrentExpression(AbstractExpressionUIState state)

        {

            var element = this.Display;



            var invalidation = InvalidationTimes.Now;



            var styleSheet = this.GetStyleSheet();

            styleSheet.Apply(state);



            // The style sheet is applied to the new state first, and then the existing Display is
            // updated in place with an immediate invalidation rather than being rebuilt.
            IExpressionElementAdditions.Update(this.Display, state: state, invalidate: invalidation);

        }



        public void UpdateRightParenKey(EqualsRightParenKeyState state)

        {

            var button = EqualsRightParenButton;



            // The button is found only if its current label is one of the possible texts;
            // otherwise the update is skipped.
            if (button != null)

            {

                var display = EqualsRightParenKeyText(state);



                button.Text = display;



                var path = EqualsRightParenKeyBitmapPath(state);



                button.BitmapPath = path;

                // Both the text and the image follow the new state, and the button is invalidated
                // afterwards so it repaints with both changes.
                button.Invalidate();

            }



        }

        #endregion
        #endregion
        #region Programming Entry Overlay



        #endregion



        #endregion



    }

}
