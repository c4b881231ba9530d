namespace Utils {
    /// <summary>
    /// A Tap that reports a click when a press on it is released. A disabled button hears nothing.
    /// </summary>
    public class Button : Tap {
        public delegate void OnClicked();
        public event OnClicked onClickedEvent = delegate { };

        protected override void OnTapReleased() {
            base.OnTapReleased();
            onClickedEvent();
        }
    }
}
