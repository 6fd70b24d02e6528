/*
 * Holds one unit's check-in flag, vote flag and vote result.
 */
namespace CommonModule
{
    public struct UnitStatus
    {
        public bool  IsCheckIn { get; set; }      //是否签到
        public bool  IsVote { get; set; }       //是否表决
        public byte  Result { get; set; }   //表决结果
    }
}
