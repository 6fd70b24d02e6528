/*
 * Holds the editable fields of one check-in unit for data binding, raising PropertyChanged on
 * every property set and exposing per-property error text through the IDataErrorInfo indexer.
 * Validate first clears all stored errors, then checks Index against the range 1 to 127 and
 * against the Index values in CommonModule.ProjectData.CheckInData. Any message is stored with
 * SetError so that a bound view re-reads it. State decides whether a matching Index is a clash: in
 * Add mode any match is, in Edit mode only a match with a different CheckInID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Pages
{
    public class CheckInUnit : INotifyPropertyChanged, IDataErrorInfo
    {
        private StateEnum state;
        private Guid checkInID;
        private int index;
        private string userName;
        private bool isUserPhoto;
        private byte[] photo;
        private string photoFileName;

        public StateEnum State
        {
            get { return state; }
            set
            {
                state = value;
                // Dropping the stored error before notifying means the view's re-query of the
                // indexer for this property gets an empty string.
                ClearError("State");
                OnPropertyChanged("State");
            }
        }

        public Guid CheckInID
        {
            get { return checkInID; }
            set
            {
                checkInID = value;
                OnPropertyChanged("CheckInID");
            }
        }
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                ClearError("Index");
                OnPropertyChanged("Index");
            }
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                OnPropertyChanged("UserName");
            }
        }

        public bool IsUserPhoto
        {
            get { return isUserPhoto; }
            set
            {
                isUserPhoto = value;
                OnPropertyChanged("IsUserPhoto");
            }
        }

        public byte[] Photo
        {
            get { return photo; }
            set
            {
                photo = value;
                OnPropertyChanged("Photo");
            }
        }

        public string PhotoFileName
        {
            get { return photoFileName; }
            set
            {
                photoFileName = value;
                OnPropertyChanged("PhotoFileName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        public string Error
        {
            // No object-level message is given; errors are reported only per property through the
            // indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                // A property with no stored error yields string.Empty, which binding treats as
                // valid.
                if (errors.ContainsKey(columnName))
                {
                    return errors[columnName];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Keyed by property name; SetError overwrites, so each property holds at most one message.
        /// </summary>
        Dictionary<string, string> errors = new Dictionary<string, string>();
        public void SetError(string propertyName, string errorMessage)
        {
            errors[propertyName] = errorMessage;
            // Raising PropertyChanged for the property makes a bound view re-read the indexer and
            // show the new message.
            OnPropertyChanged(propertyName);
        }
        private void ClearError(string propertyName)
        {
            errors.Remove(propertyName);
        }
        private void ClearAllErrors()
        {
            // Keys are copied before Clear so that each formerly failing property can still be
            // notified, and the notifications come after Clear so the indexer then returns empty.
            List<string> propertyNames = new List<string>();
            foreach (var item in errors)
            {
                propertyNames.Add(item.Key);
            }
            errors.Clear();
            foreach (var item in propertyNames)
            {
                OnPropertyChanged(item);
            }
        }

        public bool Validate()
        {
            var flag = true;
            ClearAllErrors();
            // For example, 0 or 128 fails with the range message, while 1 and 127 pass.
            if (Index <= 0 || index > 127)
            {
                SetError("Index", $"Range of unit number from:1-127.");
                flag = false;
            }
            else
            {
                // The loop stops at the first clash, so at most one duplicate message is set.
                foreach (EF_DAL.CheckIn item in CommonModule.ProjectData.CheckInData)
                {
                    if (index == item.Index)
                    {
                        // In Edit mode the unit's own saved record matches its Index but shares
                        // its CheckInID, so it is not reported.
                        if (State == StateEnum.Add)
                        {
                            // The D3 format pads the number, so unit 7 shows as "007".
                            SetError("Index", $"Unit \"{index:D3}\" is existed.");
                            flag = false;
                            break;
                        }
                        else if (state == StateEnum.Edit
                            && CheckInID != item.CheckInID)
                        {
                            SetError("Index", $"Unit \"{index:D3}\" is existed.");
                            flag = false;
                            break;
                        }
                    }
                }
            }
            return flag;
        }
    }
}
