/*
 * Keeps an Entity Framework context in step with bindable lists and defines the Operator entity.
 * Each collection wraps one context: inserting an item also adds it to the matching entity set,
 * and removing one marks it for deletion, so a later save on that same context writes the list
 * edits. In each override the context call comes before the base call, so if the context throws,
 * the list stays unchanged and raises no change event.
 */
namespace EF_DAL
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;

    public class OperatorCollection : ObservableCollection<Operator>
    {
        public ClientDataEntities _context;

        public ClientDataEntities Context
        {
            get { return _context; }
        }
        /// <summary>
        /// The starting items are copied in without passing through InsertItem, so entities already
        /// loaded from the context are not added to it a second time.
        /// </summary>
        public OperatorCollection(IEnumerable<Operator> operators, ClientDataEntities context)
            : base(operators)
        {
            _context = context;
        }

        protected override void InsertItem(int index, Operator item)
        {
            Context.AddToOperators(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            // The item is read by index before base.RemoveItem drops it; the other order would
            // delete the wrong entity or fail at the last index.
            this.Context.DeleteObject(this[index]);
            base.RemoveItem(index);
        }
    }

    public class UnitCollection : ObservableCollection<Unit>
    {
        public ClientDataEntities _context;

        public ClientDataEntities Context
        {
            get { return _context; }
        }

        public UnitCollection(IEnumerable<Unit> units, ClientDataEntities context)
            : base(units)
        {
            _context = context;
        }

        protected override void InsertItem(int index, Unit item)
        {
            Context.AddToUnits(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {   
            this.Context.DeleteObject(this[index]);
            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes every unit from both the list and the context. The loop walks from the last
        /// index down to zero, and base.ClearItems then empties the list without calling
        /// RemoveItem, so no entity is deleted twice. Calling Clear instead leaves the context
        /// untouched.
        /// </summary>
        public void ClearAllItems()
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                this.Context.DeleteObject(this[i]);
            }
            base.ClearItems();
        }
    }

    /// <summary>
    /// GeneratedModel
    /// </summary>
    [System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ClientDataModel", Name="Operator")]
    [System.Serializable()]
    [DataContract(IsReference=true)]
    public class Operator : EntityObject
    {
        /// <summary>
        /// Sets only the two non-nullable scalars, giving a new entity the values it needs before
        /// it is added.
        /// </summary>
        public static Operator CreateOperator(global::System.Guid operatorID, global::System.String userName)
        {
            Operator @operator = new Operator();
            @operator.OperatorID = operatorID;
            @operator.UserName = userName;
            return @operator;
        }

        private System.Guid _OperatorID = default(global::System.Guid);

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public global::System.Guid OperatorID
        {
            get
            {
                return _OperatorID;
            }
            set
            {
                // Change events fire only when the key really differs, so assigning the same Guid
                // again is a no-op.
                if ((_OperatorID != value))
                {
                    this.ReportPropertyChanging("OperatorID");
                    _OperatorID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("OperatorID");
                }
            }
        }

        private string _UserName = null;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                // Unlike OperatorID, this setter reports a change on every assignment, even when
                // the value is the same.
                this.ReportPropertyChanging("UserName");
                // Passing false marks the value as non-nullable, so assigning null throws rather
                // than storing it.
                _UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("UserName");
            }
        }

        private string _Password = null;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                this.ReportPropertyChanging("Password");
                // Passing true allows null, matching IsNullable=true on the attribute above.
                _Password = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Password");
            }
        }
    }

    public class ProposalCollection : ObservableCollection<Proposal>
    {
        public ClientDataEntities _context;

        public ClientDataEntities Context
        {
            get { return _context; }
        }
        public ProposalCollection(IEnumerable<Proposal> proposals, ClientDataEntities context)
            : base(proposals)
        {
            _context = context;
        }

        protected override void InsertItem(int index, Proposal item)
        {
            Context.AddToProposals(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this.Context.DeleteObject(this[index]);
            base.RemoveItem(index);
        }
    }
}
