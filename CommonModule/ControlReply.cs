/*
 * Declares the routed events that report the outcome of microphone and camera control commands;
 * their argument types carry the unit or control code and a result byte.
 */
using System;
using System.Windows;

namespace CommonModule
{
    public class MicControlEventArgs : RoutedEventArgs
    {
        public byte Unit= 0;
        public byte Result = 0;

        public MicControlEventArgs(RoutedEvent routedEvent, Object source, byte unit, byte result)
            : base(routedEvent, source)
        {
            Unit = unit;
            Result = result;
        }
    }

    public class CameraControlEventArgs : RoutedEventArgs
    {
        public byte Control = 0;
        public byte Result = 0;

        public CameraControlEventArgs(RoutedEvent routedEvent, Object source, byte control, byte result)
            : base(routedEvent, source)
        {
            Control = control;
            Result = result;
        }    
    }

    public class ControlReply
    {
        /// <summary>
        /// Both events bubble up the element tree and expect EventHandler of the matching argument
        /// type. They are registered once, when the class is first used; registering the same name
        /// again for this owner throws.
        /// </summary>
        public static readonly RoutedEvent MicControlEvent = EventManager.RegisterRoutedEvent("MicControl", RoutingStrategy.Bubble, typeof(System.EventHandler<MicControlEventArgs>), typeof(ControlReply));
        public static readonly RoutedEvent CameraControlEvent = EventManager.RegisterRoutedEvent("CameraControl", RoutingStrategy.Bubble, typeof(System.EventHandler<CameraControlEventArgs>), typeof(ControlReply));
    
    }
}
