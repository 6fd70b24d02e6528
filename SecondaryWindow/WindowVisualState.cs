namespace SecondaryWindow
{
    /// <summary>
    /// ウィンドウの状態を表す列挙型 初期状態、ボタン実行後のチェックインタイマー、投票時タイマー、開票結果
    /// </summary>
    public enum WindowVisualState
    {
        /// <summary>
        /// The window moves through these states in this order, from Initial to Result.
        /// </summary>
        Initial, CheckIn, Vote, Result
    };
}
