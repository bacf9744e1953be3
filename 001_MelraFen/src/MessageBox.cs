/*
 * Public static entry point for the custom message window. Every method forwards unchanged to the
 * internal MessageBoxModule, which builds the window, shows it modally and turns how it closed
 * into a MessageBoxResult. Custom brushes set through SetMessageBoxCustomDefine apply to every
 * later Show call until ResetMessageBoxCustomDefine runs.
 */
using System.Collections.Generic;
using System.Windows;

namespace MelraFen
{
    public sealed class MessageBox
    {
        static MessageBox()
        {
        }

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private MessageBox()
        {
        }

        public static void SetMessageBoxCustomDefine(MessageBoxCustomInfo mbCustomIf)
        {
            MessageBoxModule.SetMessageBoxCustomDefine(mbCustomIf);
        }

        public static void ResetMessageBoxCustomDefine()
        {
            MessageBoxModule.ResetMessageBoxCustomDefine();
        }

        public static MessageBoxResult Show(string messageBoxText,MessageBoxStyle style)
        {
            return MessageBoxModule.Show(messageBoxText, style);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxStyle style)
        {
            return MessageBoxModule.Show(messageBoxText, caption, style);
        }

        /// <summary>
        /// Passes an empty message title and no icon, so the window shows only the caption, the
        /// text and the requested buttons.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxStyle style)
        {
            return MessageBoxModule.Show(messageBoxText, caption, "", button, style , MessageBoxIco.NONE);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxStyle style)
        {
            return MessageBoxModule.Show(owner, messageBoxText, style);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, string messageTitle , MessageBoxButton? button, MessageBoxStyle style, MessageBoxIco icon)
        {
            return MessageBoxModule.Show(owner, messageBoxText, caption, messageTitle , button, style, icon);
        }

        #region custom

        /// <summary>
        /// Each button's Action carries the outcome, because the module returns None once at least
        /// one button is given.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, IList<MessageBoxButtonInfo> ctrlButtons)
        {
            return MessageBoxModule.Show(owner, messageBoxText, caption, ctrlButtons);
        }

        #endregion
    }
}
