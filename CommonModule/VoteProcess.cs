/*
 * Holds the check-in and voting timing settings: whether each time limit is enabled and how long
 * it is. Each one raises PropertyChanged when set so bound controls follow; ReceiveCount is a
 * plain field and gives no notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CommonModule
{
    public class VoteProcess : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Taking a local copy of the delegate keeps a concurrent unsubscribe from making the
        /// checked handler null before the call.
        /// </summary>
        private void OnPropertyChanged(string info)//定义一个通知客户端，某个属性已更改的事件。 
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        private bool isCheckInTimeEnable;
        public bool IsCheckInTimeEnable
        {
            get 
            {
                return this.isCheckInTimeEnable;
            }

            set
            {
                this.isCheckInTimeEnable = value;
                this.OnPropertyChanged("IsCheckInTimeEnable");
            }
        }

        private int checkInTime;
        /// <summary>
        /// The time values are ints with no range check, so zero or negative values are stored as
        /// given.
        /// </summary>
        public int CheckInTime
        {
            get
            { 
                return this.checkInTime;
            }
            
            set
            {
                this.checkInTime = value;
                this.OnPropertyChanged("CheckInTime");
            }
        }

        public int ReceiveCount=0;

        private bool isVoteTimeEnable;
        public bool IsVoteTimeEnable
        {
            get
            {
                return this.isVoteTimeEnable;
            }

            set
            {
                this.isVoteTimeEnable = value;
                this.OnPropertyChanged("IsVoteTimeEnable");
            }
        }

        private int voteTime;
        public int VoteTime
        {
            get
            {
                return this.voteTime;
            }

            set
            {
                this.voteTime = value;
                this.OnPropertyChanged("VoteTime");
            }
        }


    }
}
