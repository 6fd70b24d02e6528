/*
 * Opens the client data context and loads operators, units, proposals and check-ins into
 * collection wrappers that all share that one context.
 */
using System;
using System.Data.Objects;
using EF_DAL;

namespace CommonModule
    {
    public static class ProjectData
        {
            public static ClientDataEntities ClientDataContext;

            public static OperatorCollection OperatorData;

            public static UnitCollection UnitData;

            public static ProposalCollection ProposalData;

            public static CheckInCollection CheckInData;

            /// <summary>
            /// Returns the exception rather than throwing it, and returns null on success. Fields
            /// set before a failing query keep their new values, so after an error some collections
            /// may be filled and others not.
            /// </summary>
            public static Exception DataInitial()
            {
                try
                {
                    ClientDataContext = new ClientDataEntities();

                    // AppendOnly keeps entities the context already tracks as they are instead of
                    // overwriting them from the store.
                    OperatorData = new OperatorCollection(ClientDataContext.Operators.Execute(MergeOption.AppendOnly), ClientDataContext);
                    UnitData = new UnitCollection(ClientDataContext.Units.Execute(MergeOption.AppendOnly), ClientDataContext);
                    ProposalData = new ProposalCollection(ClientDataContext.Proposals.Execute(MergeOption.AppendOnly), ClientDataContext);
                    CheckInData = new CheckInCollection(ClientDataContext.CheckIns.Execute(MergeOption.AppendOnly), ClientDataContext);

                }
                catch (Exception errorClientContext)
                {
                    return errorClientContext;
                }


                return null;
            }
        }
}
