/*
 * Defines the bubbling routed event that carries data received from an HID device, or a receive
 * timeout, to WPF elements, with helpers to attach and detach its handlers.
 */
using System;
using System.Windows;
using USBDriver;

namespace CommonModule
{
    public class HidReceiveEventArgs : RoutedEventArgs
    {
        public int Device = 0;
        public bool IsReceiveTimeout = false;
        public byte[] receiveData;

        public HidReceiveEventArgs(RoutedEvent routedEvent, Object source, int device, bool isTimeout, byte[] buffer):base(routedEvent, source)
        {
            Device = device;
            IsReceiveTimeout = isTimeout;
            receiveData = buffer;
        }

        /// <summary>
        /// The event is registered with EventHandler of this argument type, so the handler is cast
        /// and called directly rather than through the base class's general invocation path.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            EventHandler<HidReceiveEventArgs> handler = (EventHandler<HidReceiveEventArgs>)genericHandler;
            handler(genericTarget, this);
        }
    }

    public class HidEventProcess
    {
         public static readonly RoutedEvent ReceivedEvent = EventManager.RegisterRoutedEvent("Received", RoutingStrategy.Bubble, typeof(System.EventHandler<HidReceiveEventArgs>), typeof(HidEventProcess));
         /// <summary>
         /// Only a UIElement can take the handler; any other DependencyObject, or null, is ignored
         /// without error.
         /// </summary>
         public static void AddHidReceivedHandler(DependencyObject d, EventHandler<HidReceiveEventArgs> h)
         {
             UIElement e = d as UIElement;
             if (e != null)
             {    
                 e.AddHandler(HidEventProcess.ReceivedEvent, h);
             }
         }

         public static void RemoveReceivedHandler(DependencyObject d, EventHandler<HidReceiveEventArgs> h)
         {
             UIElement e = d as UIElement;
             if (e != null)
             {
                 e.RemoveHandler(HidEventProcess.ReceivedEvent, h);
             }
         }



    }
    
}
