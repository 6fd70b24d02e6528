/*
 * Tests Proposal's saved flag, the per-property messages returned by its indexer together with
 * Error, and a DataContract round trip. Error is expected to be non-null while any checked
 * property fails and null once all pass.
 */
using System.IO;
using System.Runtime.Serialization;
using EF_DAL;
using Xunit;

namespace WirelessConferenceSystem.Tests
{
    public class ProposalTests
    {
        [Fact]
        public void ANewProposalIsUnsavedAndSaveHoldsUntilTheNextChange()
        {
            Proposal proposal = new Proposal();
            Assert.False(proposal.IsSaved);

            proposal.Save();
            Assert.True(proposal.IsSaved);

            // Any change after Save clears IsSaved again.
            proposal.Detail = "Second reading";
            Assert.False(proposal.IsSaved);
        }

        [Fact]
        public void ProposalNumberMustBePositiveAndUnique()
        {
            Proposal proposal = new Proposal();

            proposal.Index = 0;
            Assert.Equal("Check proposal no. Please.", proposal["Index"]);
            Assert.NotNull(proposal.Error);

            // IndexValidateEvent supplies the uniqueness check: returning false marks the number
            // as a repeat. In this test only 3 counts as taken.
            proposal.IndexValidateEvent += (sender, e) => ((Proposal)sender).Index != 3;
            proposal.Index = 3;
            Assert.Equal("Proposal no. repeat.", proposal["Index"]);

            proposal.Index = 4;
            // 4 is positive and the handler accepts it, so neither the index nor the proposal as a
            // whole reports an error.
            Assert.Null(proposal["Index"]);
            Assert.Null(proposal.Error);
        }

        [Fact]
        public void AnEmptyTitleIsAnError()
        {
            Proposal proposal = new Proposal();

            proposal.Title = "";

            Assert.Equal("Please input title.", proposal["Title"]);
            Assert.NotNull(proposal.Error);
        }

        [Fact]
        public void AProposalSurvivesADataContractRoundTrip()
        {
            Proposal proposal = new Proposal { Index = 7, Title = "Budget" };
            DataContractSerializer serializer = new DataContractSerializer(typeof(Proposal));
            MemoryStream stream = new MemoryStream();

            serializer.WriteObject(stream, proposal);
            stream.Position = 0;
            Proposal copy = (Proposal)serializer.ReadObject(stream);

            // The copy is built by the serializer, not by the constructor, yet its values come
            // back and it reports no error.
            Assert.Equal(7, copy.Index);
            Assert.Equal("Budget", copy.Title);
            Assert.Null(copy.Error);
        }
    }
}
