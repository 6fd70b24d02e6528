/*
 * Defines the CheckIn entity of the ClientDataModel model for the Entity Framework object layer: a
 * Guid key, an integer Index, an optional user name and photo, plus an IsCheckIn flag. Each mapped
 * setter reports the change to the change tracker before and after writing its field. IsCheckIn
 * only raises a property-change notification. A new instance starts with a fresh Guid key, an
 * empty user name, no photo and IsCheckIn false.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace EF_DAL
{
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "ClientDataModel", Name = "CheckIn")]
    public class CheckIn : EntityObject
    {
        /// <summary>
        /// Backing field for IsCheckIn. It carries neither a data-member nor an Edm attribute, so
        /// it is not part of the data contract and not a mapped scalar property.
        /// </summary>
        private bool isCheckIn;
        /// <summary>
        /// Runs on every construction, including inside CreateCheckIn. Each instance therefore
        /// starts with a new random key. Index is not assigned here, so it stays 0 until set.
        /// </summary>
        public CheckIn()
        {
            this.CheckInID = Guid.NewGuid();            
            this.UserName = "";
            this.Photo = null;
            // Goes through the property, so a change notification is raised even during
            // construction.
            this.IsCheckIn = false;
        }

        /// <summary>
        /// Changes are announced through the base class's OnPropertyChanged only. Neither
        /// ReportPropertyChanging nor ReportPropertyChanged is called, so the change tracker never
        /// marks the entity modified because of this flag.
        /// </summary>
        public bool IsCheckIn
        {
            get
            {
                return isCheckIn;
            }
            set
            {
                isCheckIn = value;
                this.OnPropertyChanged("IsCheckIn");
            }
        }

        /// <summary>
        /// Create a new CheckIn object.
        /// </summary>
        /// <param name="checkInID">Initial value of the CheckInID property.</param>
        /// <param name="index">Initial value of the Index property.</param>
        public static CheckIn CreateCheckIn(global::System.Guid checkInID, global::System.Int32 index)
        {
            // The parameterless constructor runs first, so UserName is empty, Photo is null and
            // IsCheckIn is false unless set later. The Guid it made is replaced by checkInID on
            // the next line.
            CheckIn checkIn = new CheckIn();
            checkIn.CheckInID = checkInID;
            checkIn.Index = index;
            return checkIn;
        }

        /// <summary>
        /// Gets or sets the CheckInID property of the CheckIn object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        public global::System.Guid CheckInID
        {
            get
            {
                return _CheckInID;
            }
            set
            {
                // Assigning the current key again is skipped, so no changing or changed report is
                // made. Index, UserName and Photo have no such check and report even when the
                // value is the same.
                if (_CheckInID != value)
                {
                    this.ReportPropertyChanging("CheckInID");
                    this._CheckInID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CheckInID");
                }
            }
        }
        private global::System.Guid _CheckInID;

        /// <summary>
        /// Gets or sets the Index property of the CheckIn object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Int32 Index
        {
            get
            {
                return _Index;
            }
            set
            {
                this.ReportPropertyChanging("Index");
                this._Index = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Index");
            }
        }
        private global::System.Int32 _Index;

        /// <summary>
        /// Gets or sets the UserName property of the CheckIn object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                this.ReportPropertyChanging("UserName");
                // The true argument allows null, matching IsNullable = true in the mapping. The
                // constructor stores an empty string instead.
                this._UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("UserName");
            }
        }
        private global::System.String _UserName;

        /// <summary>
        /// Gets or sets the Photo property of the CheckIn object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Byte[] Photo
        {
            get
            {
                return StructuralObject.GetValidValue(_Photo);
            }
            set
            {
                this.ReportPropertyChanging("Photo");
                // Null is accepted here; the constructor relies on that to start with no photo.
                this._Photo = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Photo");
            }
        }
        private global::System.Byte[] _Photo;

    }
}
