/*
 * Defines the Proposal entity of the ClientDataModel model and adds editing support on top of its
 * mapped properties. Every mapped setter reports the change to the Entity Framework tracker,
 * stores the value, then calls a matching On...Changed hook. Each hook funnels into
 * OnPropertyChanged, which raises this class's own PropertyChanged event and clears IsSaved, so
 * any edit marks the proposal unsaved until Save is called. The Index and Title hooks also
 * validate, keeping one message per property in the errors dictionary, which the IDataErrorInfo
 * members read back. Whether an Index is a duplicate is decided by whoever handles
 * IndexValidateEvent.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace EF_DAL
{
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "ClientDataModel", Name = "Proposal")]
    public class Proposal : EntityObject, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Handlers receive the proposal as sender and return false to reject its current Index.
        /// With several handlers attached, the value returned by the last one invoked is the one
        /// that counts.
        /// </summary>
        public delegate bool IndexValidateHandler(object sender, EventArgs eventArgs);
        /// <summary>
        /// Raised only from OnIndexChanged, and only for a positive Index. With no handler
        /// attached, any positive Index passes.
        /// </summary>
        public event IndexValidateHandler IndexValidateEvent;

        /// <summary>
        /// Kept only in memory: it has no data-member or Edm attribute. Save sets it, and
        /// OnPropertyChanged clears it for every other property change.
        /// </summary>
        private bool isSaved;
        public bool IsSaved{
            get{
                return isSaved;
            }
            set
            {
                // Goes through OnPropertyChanged like the data properties. That method's IsSaved
                // check stops this setter from clearing the flag it has just set.
                isSaved = value;
                OnPropertyChanged("IsSaved");
            }
        }

        /// <summary>
        /// Only sets the flag and raises its notification; it does not touch the object context.
        /// The next change to any other property clears the flag again.
        /// </summary>
        public void Save()
        {
            IsSaved = true;
        }

        /// <summary>
        ///  验证错误
        /// </summary>
        private Dictionary<String, String> errors = new Dictionary<string, string>();

        /// <summary>
        /// The data contract serializer skips constructors and field initializers, so the errors
        /// dictionary is made here before the setters validate the values read.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // A null dictionary here would make RemoveError throw as soon as a validating setter
            // such as Index or Title runs.
            errors = new Dictionary<string, string>();
        }

        /// <summary>
        /// Every assignment below goes through a property setter, so each one raises a notification
        /// and reaches OnPropertyChanged. Index is never assigned here, so a new Proposal keeps
        /// Index 0 without an Index error until the Index setter runs.
        /// </summary>
        public Proposal()
        {
            // The ProposalID setter ends in OnPropertyChanged, which already clears IsSaved before
            // the following lines run.
            this.ProposalID = Guid.NewGuid();
            // Passes through OnTitleChanged; the non-empty placeholder leaves no Title error.
            this.Title = "[New Proposal]";
            this.Detail = "";

            // Writing the field raises no notification. The setters that follow each pass through
            // OnPropertyChanged and set IsSaved back to false, so construction ends with IsSaved
            // false.
            this.isSaved = true;

            this.IsFinish = false;
            this.IsVoteOrElect = false;

            // The result counters are nullable in the mapping but start at 0 here, so a new
            // proposal never shows null counts.
            this.Result1 = 0;
            this.Result2 = 0;
            this.Result3 = 0;
            this.Result4 = 0;
            this.Result5 = 0;
            this.ResultNone = 0;

            // VoteMode starts at 0, VoteIsRateEnable at true and VoteRate at 50. ElectMode also
            // starts at 0 and the five candidate names start empty.
            this.VoteMode = 0;
            this.VoteIsRateEnable = true;
            this.VoteRate = 50;

            this.ElectMode = 0;            
            this.ElectCandidate1 = "";
            this.ElectCandidate2 = "";
            this.ElectCandidate3 = "";
            this.ElectCandidate4 = "";
            this.ElectCandidate5 = "";

            // The three check-in and actual-result counts also start at 0 rather than null.
            this.CheckInShould = 0;
            this.CheckInActual = 0;
            this.VoteResultActual = 0;
        }

        /// <summary>
        /// Reached only when the key really changes, because the ProposalID setter skips equal
        /// values.
        /// </summary>
        private void OnProposalIDChanged()
        {
            OnPropertyChanged("ProposalID");
        }

        /// <summary>
        /// Rebuilds the Index error on each assignment. The old message is dropped first, so
        /// AddError, which keeps an existing message, stores the current one. Example: Index 0 or
        /// -2 gives the "check" message and no handler is asked. Index 4 with a handler returning
        /// false gives the "repeat" message. Index 4 with no handler, or a handler returning true,
        /// leaves no error.
        /// </summary>
        private void OnIndexChanged()
        {
            //验证议案No.
            RemoveError("Index");
            if (_Index <= 0)
            {
                //初始值0为无效值
                AddError("Index", "Check proposal no. Please.");
            }
            else if (IndexValidateEvent != null)
            {
                // The new number is already in _Index when the event is raised, so a handler can
                // read the sender's Index and compare it with other proposals.
                if (IndexValidateEvent(this, new EventArgs()) == false)
                {
                    //无效值
                    AddError("Index", "Proposal no. repeat.");
                }
            }

            // The notification comes after validation, so a listener that reads this["Index"] in
            // response already sees the updated message.
            OnPropertyChanged("Index");
        }
        /// <summary>
        /// Only the exact empty string is rejected; a title made of spaces passes. Null never gets
        /// this far, because the Title setter refuses it before this hook runs.
        /// </summary>
        private void OnTitleChanged()
        {
            //验证标题
            RemoveError("Title");
            if (this._Title == String.Empty)
            {
                //空值非法
                AddError("Title", "Please input title.");
            }
            OnPropertyChanged("Title");
        }
        /// <summary>
        /// This hook and the ones below only forward to OnPropertyChanged. Changing any of these
        /// properties marks the proposal unsaved but never adds or removes an error.
        /// </summary>
        private void OnDetailChanged()
        {
            OnPropertyChanged("Detail");
        }
        private void OnCreateTimeChanged()
        {
            OnPropertyChanged("CreateTime");
        }
        private void OnFinishTimeChanged()
        {
            OnPropertyChanged("FinishTime");
        }
        private void OnIsFinishChanged()
        {
            OnPropertyChanged("IsFinish");
        }
        private void OnIsVoteOrElectChanged()
        {
            OnPropertyChanged("IsVoteOrElect");
        }
        private void OnResult1Changed()
        {
            OnPropertyChanged("Result1");
        }
        private void OnResult2Changed()
        {
            OnPropertyChanged("Result2");
        }
        private void OnResult3Changed()
        {
            OnPropertyChanged("Result3");
        }
        private void OnResult4Changed()
        {
            OnPropertyChanged("Result4");
        }
        private void OnResult5Changed()
        {
            OnPropertyChanged("Result5");
        }
        private void OnResultNoneChanged()
        {
            OnPropertyChanged("ResultNone");
        }
        private void OnVoteModeChanged()
        {
            OnPropertyChanged("VoteMode");
        }
        private void OnVoteIsRateEnableChanged()
        {
            OnPropertyChanged("VoteIsRateEnable");
        }
        private void OnVoteRateChanged()
        {
            OnPropertyChanged("VoteRate");
        }
        private void OnElectModeChanged()
        {
            OnPropertyChanged("ElectMode");
        }
        private void OnElectCandidate1Changed()
        {
            OnPropertyChanged("ElectCandidate1");
        }
        private void OnElectCandidate2Changed()
        {
            OnPropertyChanged("ElectCandidate2");
        }
        private void OnElectCandidate3Changed()
        {
            OnPropertyChanged("ElectCandidate3");
        }
        private void OnElectCandidate4Changed()
        {
            OnPropertyChanged("ElectCandidate4");
        }
        private void OnElectCandidate5Changed()
        {
            OnPropertyChanged("ElectCandidate5");
        }
        private void OnCheckInShouldChanged()
        {
            OnPropertyChanged("CheckInShould");
        }
        private void OnCheckInActualChanged()
        {
            OnPropertyChanged("CheckInActual");
        }
        private void OnVoteResultActualChanged()
        {
            OnPropertyChanged("VoteResultActual");
        }     

        /// <summary>
        /// Declared by this class for INotifyPropertyChanged, hiding the event of the same name
        /// inherited from the entity base class. Handlers attached through a Proposal reference or
        /// the interface receive only what the private OnPropertyChanged below raises.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every hook ends here. It raises the event, then clears IsSaved for any property other
        /// than IsSaved itself. Without that check, setting IsSaved would call back into this
        /// method and recurse without end.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            // The null check lets setters run while no listener is attached, as during
            // construction and deserialization.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
            if (info != "IsSaved")
                IsSaved = false;
        }
        /// <summary>
        /// Summarises validity for IDataErrorInfo: a fixed message while any property has an entry
        /// in errors, otherwise null. Data binding treats null as no error.
        /// </summary>
        public string Error
        {
            get
            {
                if (errors.Count > 0)
                {
                    return "Proposal data is invalid";
                }
                return null;
            }
        }

        /// <summary>
        /// Per-property lookup for IDataErrorInfo. This class's own validation fills only Index and
        /// Title, so other names return null unless AddError was called for them.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return errors.ContainsKey(columnName) ? errors[columnName] : null;
            }
        }

        /// <summary>
        /// Keeps the first message for a name and ignores later ones, so replacing a message needs
        /// the name cleared first; OnIndexChanged and OnTitleChanged do that through RemoveError.
        /// An error added here for Index or Title is dropped on the next assignment of that
        /// property. Nothing in this class removes errors added under other names.
        /// </summary>
        public void AddError(string columnName, string msg)
        {
            if (!errors.ContainsKey(columnName))
            {
                errors.Add(columnName, msg);
            }
        }
        /// <summary>
        /// Removing a name that has no entry does nothing.
        /// </summary>
        private void RemoveError(string columnName)
        {
            if (errors.ContainsKey(columnName))
            {
                errors.Remove(columnName);
            }
        }

        /// <summary>
        /// Create a new Proposal object.
        /// </summary>
        /// <param name="proposalID">Initial value of the ProposalID property.</param>
        /// <param name="index">Initial value of the Index property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        /// <param name="isFinish">Initial value of the IsFinish property.</param>
        /// <param name="isVoteOrElect">Initial value of the IsVoteOrElect property.</param>
        public static Proposal CreateProposal(global::System.Guid proposalID, global::System.Int32 index, global::System.String title, global::System.Boolean isFinish, global::System.Boolean isVoteOrElect)
        {
            // The constructor runs first, so its defaults apply to every property not passed in.
            // The object was just created, so IndexValidateEvent has no handlers yet. A positive
            // index therefore passes, and an index of 0 or less leaves the Index error.
            Proposal proposal = new Proposal();
            proposal.ProposalID = proposalID;
            proposal.Index = index;
            // A null title makes the Title setter throw, while an empty one records the Title
            // error. Either way it replaces the constructor's placeholder.
            proposal.Title = title;
            proposal.IsFinish = isFinish;
            proposal.IsVoteOrElect = isVoteOrElect;
            return proposal;
        }
        #region プリミティブ プロパティ
    
        /// <summary>
        /// Gets or sets the ProposalID property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Guid ProposalID
        {
            get
            {
                return _ProposalID;
            }
            set
            {
                // An unchanged key is neither reported nor passed to its hook. Reassigning the
                // same ProposalID therefore leaves IsSaved as it is.
                if (_ProposalID != value)
                {
                    this.ReportPropertyChanging("ProposalID");
                    this._ProposalID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ProposalID");
                    OnProposalIDChanged();
                }
            }
        }
        private global::System.Guid _ProposalID;
    
        /// <summary>
        /// Gets or sets the Index property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 Index
        {
            get
            {
                return _Index;
            }
            set
            {
                // There is no equality check. Assigning the same number again re-runs validation,
                // including any IndexValidateEvent handlers, and clears IsSaved.
                this.ReportPropertyChanging("Index");
                this._Index = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Index");
                // Must run after the field is stored, because OnIndexChanged validates _Index, not
                // the incoming value.
                OnIndexChanged();
            }
        }
        private global::System.Int32 _Index;
    
        /// <summary>
        /// Gets or sets the Title property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                this.ReportPropertyChanging("Title");
                // The false argument makes SetValidValue reject null, matching IsNullable=false on
                // this property.
                this._Title = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Title");
                // Also runs after the store, because OnTitleChanged checks _Title.
                OnTitleChanged();
            }
        }
        private global::System.String _Title;
    
        /// <summary>
        /// Gets or sets the Detail property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Detail
        {
            get
            {
                return _Detail;
            }
            set
            {
                this.ReportPropertyChanging("Detail");
                // Null is allowed here, although the constructor starts Detail as an empty string.
                // No validation applies to it.
                this._Detail = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Detail");
                OnDetailChanged();
            }
        }
        private global::System.String _Detail;
    
        /// <summary>
        /// Gets or sets the CreateTime property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> CreateTime
        {
            get
            {
                return _CreateTime;
            }
            set
            {
                // CreateTime and FinishTime start null. Nothing in this class fills them; callers
                // assign them like any other property.
                this.ReportPropertyChanging("CreateTime");
                this._CreateTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreateTime");
                OnCreateTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _CreateTime;
    
        /// <summary>
        /// Gets or sets the FinishTime property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> FinishTime
        {
            get
            {
                return _FinishTime;
            }
            set
            {
                this.ReportPropertyChanging("FinishTime");
                this._FinishTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("FinishTime");
                OnFinishTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _FinishTime;
    
        /// <summary>
        /// Gets or sets the IsFinish property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean IsFinish
        {
            get
            {
                return _IsFinish;
            }
            set
            {
                // IsFinish and IsVoteOrElect are non-nullable in the mapping. Both are set by the
                // constructor and again by CreateProposal.
                this.ReportPropertyChanging("IsFinish");
                this._IsFinish = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsFinish");
                OnIsFinishChanged();
            }
        }
        private global::System.Boolean _IsFinish;
    
        /// <summary>
        /// Gets or sets the IsVoteOrElect property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean IsVoteOrElect
        {
            get
            {
                return _IsVoteOrElect;
            }
            set
            {
                this.ReportPropertyChanging("IsVoteOrElect");
                this._IsVoteOrElect = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsVoteOrElect");
                OnIsVoteOrElectChanged();
            }
        }
        private global::System.Boolean _IsVoteOrElect;
    
        /// <summary>
        /// Gets or sets the Result1 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> Result1
        {
            get
            {
                return _Result1;
            }
            set
            {
                // Result1 through Result5 and ResultNone are nullable 16-bit counts. Null appears
                // only when a caller assigns it, because the constructor starts each one at 0.
                this.ReportPropertyChanging("Result1");
                this._Result1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Result1");
                OnResult1Changed();
            }
        }
        private Nullable<global::System.Int16> _Result1;
    
        /// <summary>
        /// Gets or sets the Result2 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> Result2
        {
            get
            {
                return _Result2;
            }
            set
            {
                this.ReportPropertyChanging("Result2");
                this._Result2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Result2");
                OnResult2Changed();
            }
        }
        private Nullable<global::System.Int16> _Result2;
    
        /// <summary>
        /// Gets or sets the Result3 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> Result3
        {
            get
            {
                return _Result3;
            }
            set
            {
                this.ReportPropertyChanging("Result3");
                this._Result3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Result3");
                OnResult3Changed();
            }
        }
        private Nullable<global::System.Int16> _Result3;
    
        /// <summary>
        /// Gets or sets the Result4 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> Result4
        {
            get
            {
                return _Result4;
            }
            set
            {
                this.ReportPropertyChanging("Result4");
                this._Result4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Result4");
                OnResult4Changed();
            }
        }
        private Nullable<global::System.Int16> _Result4;
    
        /// <summary>
        /// Gets or sets the Result5 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> Result5
        {
            get
            {
                return _Result5;
            }
            set
            {
                this.ReportPropertyChanging("Result5");
                this._Result5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Result5");
                OnResult5Changed();
            }
        }
        private Nullable<global::System.Int16> _Result5;
    
        /// <summary>
        /// Gets or sets the ResultNone property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> ResultNone
        {
            get
            {
                return _ResultNone;
            }
            set
            {
                this.ReportPropertyChanging("ResultNone");
                this._ResultNone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ResultNone");
                OnResultNoneChanged();
            }
        }
        private Nullable<global::System.Int16> _ResultNone;
    
        /// <summary>
        /// Gets or sets the VoteMode property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Byte> VoteMode
        {
            get
            {
                return _VoteMode;
            }
            set
            {
                // VoteMode and ElectMode are nullable bytes. This class gives their values no
                // meaning; it only stores and reports them.
                this.ReportPropertyChanging("VoteMode");
                this._VoteMode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("VoteMode");
                OnVoteModeChanged();
            }
        }
        private Nullable<global::System.Byte> _VoteMode;
    
        /// <summary>
        /// Gets or sets the VoteIsRateEnable property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Boolean> VoteIsRateEnable
        {
            get
            {
                return _VoteIsRateEnable;
            }
            set
            {
                // Nullable, so readers must handle null as well as true and false, even though the
                // constructor starts it at true.
                this.ReportPropertyChanging("VoteIsRateEnable");
                this._VoteIsRateEnable = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("VoteIsRateEnable");
                OnVoteIsRateEnableChanged();
            }
        }
        private Nullable<global::System.Boolean> _VoteIsRateEnable;
    
        /// <summary>
        /// Gets or sets the VoteRate property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Byte> VoteRate
        {
            get
            {
                return _VoteRate;
            }
            set
            {
                // The byte type limits values to 0 through 255, and no further range check is
                // made. The constructor starts it at 50.
                this.ReportPropertyChanging("VoteRate");
                this._VoteRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("VoteRate");
                OnVoteRateChanged();
            }
        }
        private Nullable<global::System.Byte> _VoteRate;
    
        /// <summary>
        /// Gets or sets the ElectMode property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Byte> ElectMode
        {
            get
            {
                return _ElectMode;
            }
            set
            {
                this.ReportPropertyChanging("ElectMode");
                this._ElectMode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ElectMode");
                OnElectModeChanged();
            }
        }
        private Nullable<global::System.Byte> _ElectMode;
    
        /// <summary>
        /// Gets or sets the ElectCandidate1 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ElectCandidate1
        {
            get
            {
                return _ElectCandidate1;
            }
            set
            {
                // Candidate names accept null through SetValidValue(value, true). None of the five
                // is validated, so an empty name records no error.
                this.ReportPropertyChanging("ElectCandidate1");
                this._ElectCandidate1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ElectCandidate1");
                OnElectCandidate1Changed();
            }
        }
        private global::System.String _ElectCandidate1;
    
        /// <summary>
        /// Gets or sets the ElectCandidate2 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ElectCandidate2
        {
            get
            {
                return _ElectCandidate2;
            }
            set
            {
                this.ReportPropertyChanging("ElectCandidate2");
                this._ElectCandidate2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ElectCandidate2");
                OnElectCandidate2Changed();
            }
        }
        private global::System.String _ElectCandidate2;
    
        /// <summary>
        /// Gets or sets the ElectCandidate3 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ElectCandidate3
        {
            get
            {
                return _ElectCandidate3;
            }
            set
            {
                this.ReportPropertyChanging("ElectCandidate3");
                this._ElectCandidate3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ElectCandidate3");
                OnElectCandidate3Changed();
            }
        }
        private global::System.String _ElectCandidate3;
    
        /// <summary>
        /// Gets or sets the ElectCandidate4 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ElectCandidate4
        {
            get
            {
                return _ElectCandidate4;
            }
            set
            {
                this.ReportPropertyChanging("ElectCandidate4");
                this._ElectCandidate4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ElectCandidate4");
                OnElectCandidate4Changed();
            }
        }
        private global::System.String _ElectCandidate4;
    
        /// <summary>
        /// Gets or sets the ElectCandidate5 property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ElectCandidate5
        {
            get
            {
                return _ElectCandidate5;
            }
            set
            {
                this.ReportPropertyChanging("ElectCandidate5");
                this._ElectCandidate5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ElectCandidate5");
                OnElectCandidate5Changed();
            }
        }
        private global::System.String _ElectCandidate5;
    
        /// <summary>
        /// Gets or sets the CheckInShould property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> CheckInShould
        {
            get
            {
                return _CheckInShould;
            }
            set
            {
                // CheckInShould, CheckInActual and VoteResultActual are nullable 16-bit counts
                // started at 0. This class does not check them against each other.
                this.ReportPropertyChanging("CheckInShould");
                this._CheckInShould = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CheckInShould");
                OnCheckInShouldChanged();
            }
        }
        private Nullable<global::System.Int16> _CheckInShould;
    
        /// <summary>
        /// Gets or sets the CheckInActual property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> CheckInActual
        {
            get
            {
                return _CheckInActual;
            }
            set
            {
                this.ReportPropertyChanging("CheckInActual");
                this._CheckInActual = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CheckInActual");
                OnCheckInActualChanged();
            }
        }
        private Nullable<global::System.Int16> _CheckInActual;
    
        /// <summary>
        /// Gets or sets the VoteResultActual property of the Proposal object.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> VoteResultActual
        {
            get
            {
                return _VoteResultActual;
            }
            set
            {
                this.ReportPropertyChanging("VoteResultActual");
                this._VoteResultActual = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("VoteResultActual");
                OnVoteResultActualChanged();
            }
        }
        private Nullable<global::System.Int16> _VoteResultActual;
        #endregion
    }
}
