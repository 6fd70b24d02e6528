/*
 * Holds the input for a new unit (ID, X and Y position, user name) and reports problems to a bound
 * WPF view through INotifyPropertyChanged and IDataErrorInfo. Messages are kept per property in a
 * dictionary and read back through the string indexer. Each setter drops that property's message
 * and raises PropertyChanged, so the view re-reads the indexer. Validate clears every message and
 * then checks the ID and both coordinates against the parent page's canvas, so ParentPage must be
 * set before it is called.
 */
using CustomControlLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Pages
{
    public class NewUnit : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Events

        //--Property changed event
        public event PropertyChangedEventHandler PropertyChanged;

        //--Property changed event method
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion

        #region Constructor

        public NewUnit()
        {

        }

        public NewUnit(Page1 page)
        {
            ParentPage = page;
        }

        #endregion

        #region Properties

        public Page1 ParentPage { get; set; }

        private int id;
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                ClearError("Id");
                OnPropertyChanged("Id");
            }
        }

        private int x;
        public int X
        {
            get { return x; }
            set
            {
                x = value;
                ClearError("X");
                OnPropertyChanged("X");
            }
        }

        private int y;
        public int Y
        {
            get { return y; }
            set
            {
                y = value;
                ClearError("Y");
                OnPropertyChanged("Y");
            }
        }

        private string userName;
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                ClearError("UserName");
                OnPropertyChanged("UserName");
            }
        }

        #endregion

        #region Error Properties
        /// <summary>
        /// Only per-property messages are reported, and the object-level message is always null.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        //--item is binding property, column name defined in binding morefrom view
        private Dictionary<string, string> errors = new Dictionary<string, string>();
        public string this[string columnName]
        {
            get
            {
                if (errors.ContainsKey(columnName))
                    return errors[columnName];
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Raising PropertyChanged under the property's own name makes the view query the indexer
        /// again and show the new message.
        /// </summary>
        public void SetError(string propertyName, string errorMessage)
        {
            errors[propertyName] = errorMessage;
            OnPropertyChanged(propertyName);
        }

        private void ClearError(string propertyName)
        {
            errors.Remove(propertyName);
        }
        /// <summary>
        /// The keys are copied before Clear because the names are needed afterwards to notify each
        /// bound field that its message is gone.
        /// </summary>
        private void ClearAllErrors()
        {
            List<string> properties = new List<string>();
            foreach (KeyValuePair<string, string> error in errors)
            {
                properties.Add(error.Key);
            }
            errors.Clear();
            foreach (string property in properties)
            {
                OnPropertyChanged(property);
            }
        }
        /// <summary>
        /// All three checks run even after one fails, so every invalid field gets its own message
        /// in a single pass.
        /// </summary>
        public bool Validate()
        {
            bool isValidate = true;
            ClearAllErrors();

            // For example, 0 and 128 fail while 1 and 127 pass. The duplicate search runs only for
            // an ID inside this range.
            if (id <= 0 || id > 127)
            {
                isValidate = false;
                SetError("Id", "Range of unit from: 1-127.");
            }
            else
            {
                foreach (var item in ParentPage.canvas.Children)
                {
                    if (item is UnitControl && (item as UnitControl).UnitID == Id)
                    {
                        isValidate = false;
                        // D3 pads the ID to three digits, so 5 shows as "005".
                        SetError("Id", string.Format("Unit ID \"{0:D3}\" has been added.", Id));
                        break;
                    }
                }
            }

            // The cast truncates the canvas width, and a value equal to the limit passes. For a
            // width of 800.6, 800 is accepted and 801 is rejected. Before the canvas has been laid
            // out, ActualWidth is 0, so any positive X fails.
            int width = (int)ParentPage.canvas.ActualWidth;
            if (X < 0)
            {
                isValidate = false;
                SetError("X", "X coordinate must be positive number.");
            }
            else if (X > width)
            {
                isValidate = false;
                SetError("X", string.Format("X coordinate is beyond range:{0}.", width));
            }

            int height = (int)ParentPage.canvas.ActualHeight;
            if (Y < 0)
            {
                isValidate = false;
                SetError("Y", "Y coordinate must be positive number.");
            }
            else if (Y > height)
            {
                isValidate = false;
                SetError("Y", string.Format("Y coordinate is beyond range:{0}.", height));
            }

            // True only when no check added an error.
            return isValidate;
        }
        #endregion
    }
}
