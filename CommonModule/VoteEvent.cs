/*
 * Declares the routed events for check-in and voting progress. The count-change events carry a
 * byte count in their argument types, while the finish events use plain RoutedEventArgs.
 */
using System;
using System.Windows;

namespace CommonModule
{
    public class CheckInCountEventArgs : RoutedEventArgs
    {
        public byte Count = 0;

        public CheckInCountEventArgs(RoutedEvent routedEvent, Object source, byte count)
            : base(routedEvent, source)
        {
            Count = count;
        }
    }

    public class VoteCountEventArgs : RoutedEventArgs
    {
        public byte Count = 0;

        public VoteCountEventArgs(RoutedEvent routedEvent, Object source, byte count)
            : base(routedEvent, source)
        {
            Count = count;
        }
    }

    /// <summary>
    /// All four events bubble. Handlers for the count events must be EventHandler of the matching
    /// argument type, and handlers for the finish events must be RoutedEventHandler.
    /// </summary>
    public class VoteEvent
    {
        //个数改变事件
        public static readonly RoutedEvent CheckInCountEvent = EventManager.RegisterRoutedEvent("CheckInCount", RoutingStrategy.Bubble, typeof(System.EventHandler<CheckInCountEventArgs>), typeof(VoteEvent));
        //签到完成事件
        public static readonly RoutedEvent CheckInFinishEvent = EventManager.RegisterRoutedEvent("CheckInFinish", RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(VoteEvent));
        //个数改变事件
        public static readonly RoutedEvent VoteCountEvent = EventManager.RegisterRoutedEvent("VoteCount", RoutingStrategy.Bubble, typeof(System.EventHandler<VoteCountEventArgs>), typeof(VoteEvent));
        //表决完成事件
        public static readonly RoutedEvent VoteFinishEvent = EventManager.RegisterRoutedEvent("VoteFinish", RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(VoteEvent));

    }

}
