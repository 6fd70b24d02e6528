// Entity types are mapped to the model by their Edm attributes.
[assembly: System.Data.Objects.DataClasses.EdmSchemaAttribute()]

namespace EF_DAL
{
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;

    /// <summary>
    /// Generated code
    /// </summary>
    public class ClientDataEntities : ObjectContext
    {
        #region Constructors

        /// <summary>
        /// Initializes a new ClientDataEntities object using the connection string found in the 'ClientDataEntities' section of the application configuration file.
        /// </summary>
        public ClientDataEntities()
            : base("name=ClientDataEntities", "ClientDataEntities")
        {
            // With lazy loading on, navigation properties load related entities from the store the
            // first time they are read. The same setting is applied in every constructor.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new ClientDataEntities object.
        /// </summary>
        public ClientDataEntities(string connectionString)
            : base(connectionString, "ClientDataEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new ClientDataEntities object.
        /// </summary>
        public ClientDataEntities(EntityConnection connection)
            : base(connection, "ClientDataEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties

        /// <summary>
        /// Each ObjectSet is created the first time its property is read and then cached for the
        /// life of the context. Every set therefore belongs to this instance.
        /// </summary>
        private ObjectSet<Unit> _Units;
        private ObjectSet<Operator> _Operators;
        private ObjectSet<Proposal> _Proposals;
        private ObjectSet<CheckIn> _CheckIns;

        public ObjectSet<Unit> Units
        {
            // "Units" must match the entity set name in the model, or CreateObjectSet throws.
            get { if ((_Units == null)) { _Units = base.CreateObjectSet<Unit>("Units"); } return _Units; }
        }

        public ObjectSet<Operator> Operators
        {
            get { if ((_Operators == null)) { _Operators = base.CreateObjectSet<Operator>("Operators"); } return _Operators; }
        }

        public ObjectSet<Proposal> Proposals
        {
            get { if ((_Proposals == null)) { _Proposals = base.CreateObjectSet<Proposal>("Proposals"); } return _Proposals; }
        }

        public ObjectSet<CheckIn> CheckIns
        {
            get { if ((_CheckIns == null)) { _CheckIns = base.CreateObjectSet<CheckIn>("CheckIns"); } return _CheckIns; }
        }

        #endregion

        #region AddTo Methods

        /// <summary>
        /// Deprecated Method for adding a new object to the Units EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUnits(Unit unit)
        {
            // AddObject marks the unit Added, so a later SaveChanges inserts it. Adding an entity
            // that already belongs to another context throws.
            base.AddObject("Units", unit);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Operators EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToOperators(Operator @operator)
        {
            base.AddObject("Operators", @operator);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Proposals EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToProposals(Proposal proposal)
        {
            base.AddObject("Proposals", proposal);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the CheckIns EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCheckIns(CheckIn checkIn)
        {
            base.AddObject("CheckIns", checkIn);
        }

        #endregion

    }
}
