/*
 * Describes one custom dialog button that cannot be changed after construction: its caption, the
 * result that picks its style and close behavior in MessageBoxModule, and the action run when it
 * is clicked.
 */
using System;
using System.Windows;


namespace MelraFen
{
    public class MessageBoxButtonInfo
    {
        private string _contentText = "";

        private MessageBoxResult _result = MessageBoxResult.OK;

        private Action<object> _action = null;

        /// <summary>
        /// 自定义send MessageBox confirm 按钮信息
        /// </summary>
        /// <param name="contentText">显示文本信息</param>
        /// <param name="result">返回状态</param>
        /// <param name="action">触发行为</param>
        public MessageBoxButtonInfo(string contentText, MessageBoxResult result, Action<object> action)
        {
            _contentText = contentText;
            _result = result;
            // A null action becomes a no-op, so MessageBoxCommand, whose constructor rejects null,
            // can always wrap it.
            if (null != action)
            {
                _action = action;
            }
            else
            {
                _action = o =>
                {
                    //do nothing
                };
            }
        }

        public string ContentText { get { return _contentText; }}

        public MessageBoxResult Result { get { return _result; } }

        public Action<object> Action { get { return _action; } }

    }
}
