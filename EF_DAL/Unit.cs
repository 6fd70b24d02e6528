/*
 * Defines the Unit entity of the ClientDataModel model: a Guid key, an integer Index, a user name,
 * optional LocateX and LocateY integers and an optional CanBeDragged flag. Each setter reports the
 * change to the Entity Framework tracker around the field write, then raises this class's own
 * PropertyChanged event with the same property name. There is no validation and no saved flag. A
 * new Unit gets a fresh Guid and a placeholder user name.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace EF_DAL
{
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "ClientDataModel", Name = "Unit")]
    public class Unit : EntityObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Hides the event inherited from the entity base class. Handlers attached through a Unit
        /// reference or the INotifyPropertyChanged interface receive only what OnPropertyChanged
        /// below raises.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each setter calls this after ReportPropertyChanged, so listeners see the new value
        /// already stored. The null check lets setters run with no listeners, as in the
        /// constructor.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Index is not assigned, so it stays 0 unless set. LocateX, LocateY and CanBeDragged stay
        /// null.
        /// </summary>
        public Unit()
        {
            this.UnitID = Guid.NewGuid();
            // A placeholder name rather than null, although the mapping allows null.
            this.UserName = "[用户名]";
        }

        /// <summary>
        /// Create a new Unit object.
        /// </summary>
        /// <param name="unitID">Initial value of the UnitID property.</param>
        /// <param name="index">Initial value of the Index property.</param>
        public static Unit CreateUnit(global::System.Guid unitID, global::System.Int32 index)
        {
            // The constructor's new Guid is replaced by unitID, and UserName keeps the
            // placeholder.
            Unit unit = new Unit();
            unit.UnitID = unitID;
            unit.Index = index;
            return unit;
        }

        /// <summary>
        /// Gets or sets the UnitID property of the Unit object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        public global::System.Guid UnitID
        {
            get
            {
                return _UnitID;
            }
            set
            {
                // An equal key is neither reported nor announced, so only a real key change
                // reaches the tracker and listeners.
                if (_UnitID != value)
                {
                    this.ReportPropertyChanging("UnitID");
                    this._UnitID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("UnitID");
                    OnPropertyChanged("UnitID");
                }
            }
        }
        private global::System.Guid _UnitID;

        /// <summary>
        /// Gets or sets the Index property of the Unit object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Int32 Index
        {
            get
            {
                return _Index;
            }
            set
            {
                // Index and the setters after it have no equality check. Assigning the current
                // value still reports a change and raises PropertyChanged.
                this.ReportPropertyChanging("Index");
                this._Index = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Index");
                OnPropertyChanged("Index");
            }
        }
        private global::System.Int32 _Index;

        /// <summary>
        /// Gets or sets the UserName property of the Unit object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                this.ReportPropertyChanging("UserName");
                // The true argument lets SetValidValue accept a null user name, matching
                // IsNullable = true.
                this._UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("UserName");
                OnPropertyChanged("UserName");
            }
        }
        private global::System.String _UserName;

        /// <summary>
        /// Gets or sets the LocateX property of the Unit object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public Nullable<global::System.Int32> LocateX
        {
            get
            {
                return _LocateX;
            }
            set
            {
                // LocateX and LocateY are nullable and start null on a new Unit. No range is
                // checked, so any Int32 or null is stored as given.
                this.ReportPropertyChanging("LocateX");
                this._LocateX = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LocateX");
                OnPropertyChanged("LocateX");
            }
        }
        private Nullable<global::System.Int32> _LocateX;

        /// <summary>
        /// Gets or sets the LocateY property of the Unit object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public Nullable<global::System.Int32> LocateY
        {
            get
            {
                return _LocateY;
            }
            set
            {
                this.ReportPropertyChanging("LocateY");
                this._LocateY = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LocateY");
                OnPropertyChanged("LocateY");
            }
        }
        private Nullable<global::System.Int32> _LocateY;

        /// <summary>
        /// Gets or sets the CanBeDragged property of the Unit object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public Nullable<global::System.Boolean> CanBeDragged
        {
            get
            {
                return _CanBeDragged;
            }
            set
            {
                // Nullable, so readers must handle null as well as true and false. A new Unit
                // leaves it null.
                this.ReportPropertyChanging("CanBeDragged");
                this._CanBeDragged = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CanBeDragged");
                OnPropertyChanged("CanBeDragged");
            }
        }
        private Nullable<global::System.Boolean> _CanBeDragged;

    }
}
