/*
 * Holds five optional message-box appearance values. Each value is paired with a flag that only
 * its own setter raises, so a reader can tell an assigned value from the default even when null or
 * a zero Thickness was assigned.
 */
using System.Windows;
using System.Windows.Media;

namespace MelraFen
{
    /// <summary>
    /// 消息框自定义外观。只有设置过的项（Is…Changed为true）才覆盖默认样式；未设置任何项时与默认值相等
    /// </summary>
    public struct MessageBoxCustomInfo
    {
        private Brush _background;
        private Brush _borderbrush;
        private Thickness _borderThickness;
        private Brush _foreground;
        private Brush _titleForeground;

        /// <summary>
        /// Nothing clears these flags. Because this is a struct, each copy carries its own values
        /// and flags, so setting a property on a copy leaves the original unchanged.
        /// </summary>
        public bool IsBackgroundChanged { get; private set; }
        public bool IsBorderBrushChanged { get; private set; }
        public bool IsBorderThicknessChanged { get; private set; }
        public bool IsForegroundChanged { get; private set; }
        public bool IsTitleForegroundChanged { get; private set; }

        public Brush MB_Background
        {
            get { return _background; }
            set { _background = value; IsBackgroundChanged = true; }
        }

        public Brush MB_Borderbrush
        {
            get { return _borderbrush; }
            set { _borderbrush = value; IsBorderBrushChanged = true; }
        }

        public Thickness MB_BorderThickness
        {
            get { return _borderThickness; }
            set { _borderThickness = value; IsBorderThicknessChanged = true; }
        }

        public Brush MB_Foreground
        {
            get { return _foreground; }
            set { _foreground = value; IsForegroundChanged = true; }
        }

        public Brush MB_Title_Foreground
        {
            get { return _titleForeground; }
            set { _titleForeground = value; IsTitleForegroundChanged = true; }
        }
    }
}
