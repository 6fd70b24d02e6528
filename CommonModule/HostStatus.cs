/*
 * Holds the live state reported by the host: the connection state, check-in counts, voting counts
 * and a per-unit status table. Each scalar property raises PropertyChanged on every set so bound
 * displays update; the 128-entry array gives no notification.
 */
using System;
using System.ComponentModel;

namespace CommonModule
{
    public class HostStatus:INotifyPropertyChanged
    {
        //定义属性更改通知事件
        public event PropertyChangedEventHandler PropertyChanged;
      
        private void OnPropertyChanged(string info)//定义一个通知客户端，某个属性已更改的事件。 
        {
            // Taking a local copy of the delegate keeps a concurrent unsubscribe from making the
            // checked handler null before the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        private byte connectState;//当前连接状态
        public byte ConnectState
        {
            get
            {
                return this.connectState;
            }

            set
            {
                this.connectState = value;
                this.OnPropertyChanged("ConnectState");
            }
        }

        private bool isAlreadyCheckIn;//询到签到情况
        public bool IsAlreadyCheckIn
        {
            get
            {
                return this.isAlreadyCheckIn;
            }

            set
            {
                this.isAlreadyCheckIn = value;
                this.OnPropertyChanged("IsAlreadyCheckIn");
            }
        }

        private byte checkInActual; //已签到单位数
        public byte CheckInActual
        {
            get
            {
                return this.checkInActual;
            }

            set
            {
                this.checkInActual = value;
                this.OnPropertyChanged("CheckInActual");
            }
        }

        private byte checkInShould; //应到单位数
        public byte CheckInShould
        {
            get
            {
                return this.checkInShould;
            }

            set
            {
                this.checkInShould = value;
                this.OnPropertyChanged("CheckInShould");
            }
        }

        private byte checkInCount; //已过签到时间单位数
        public byte CheckInCount
        {
            get
            {
                return this.checkInCount;
            }

            set
            {
                this.checkInCount = value;
                this.OnPropertyChanged("CheckInCount");
            }
        }


        private byte voteResultCount;//开始表决，已过表决时间单位数
        public byte VoteResultCount
        {
            get
            {
                return this.voteResultCount;
            }
            set
            {
                this.voteResultCount = value;
                this.OnPropertyChanged("VoteResultCount");
            }
        }

        private byte voteResultActual;//表决已投票已实际投票数
        public byte VoteResultActual
        {
            get
            {
                return this.voteResultActual;
            }
            set
            {
                this.voteResultActual = value;
                this.OnPropertyChanged("VoteResultActual");
            }
        }
        /// <summary>
        /// UnitStatus is a struct, so entries start as false, false and 0 and must be changed in
        /// place, as in UnitStatusCollection[i].IsVote = true. Copying an entry to a local and
        /// setting that copy leaves the array unchanged. Valid indices run from 0 to 127, and
        /// writes here raise no PropertyChanged.
        /// </summary>
        public UnitStatus[] UnitStatusCollection = new UnitStatus[128];//单位状态集合

    }
}
