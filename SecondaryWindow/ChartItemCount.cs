namespace SecondaryWindow
{
    /// <summary>
    /// 円グラフの内容を示します。どの項目が何票を得たか etc.
    /// </summary>
    public struct ChartItemCount
    {
        /// <summary>
        /// Label of one answer choice and the vote total it received, shown as one pie slice.
        /// </summary>
        public string Item;
        public int Count;
    }
}
