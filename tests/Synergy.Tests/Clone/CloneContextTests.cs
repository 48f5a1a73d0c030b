using GaldaLor.Synergy.Model.Clone;
using Xunit;

namespace GaldaLor.Synergy.Tests.Clone
{
    /// <summary>
    /// Cloning itself builds model objects, which need WindowsBase's weak event managers; Mono has
    /// none, so only the context's rule for parents outside the cloned tree runs here.
    /// </summary>
    public class CloneContextTests
    {
        [Fact]
        public void AParentOutsideTheClonedTreeStaysTheOriginal()
        {
            var context = new CloneContext();
            var parent = new object();

            Assert.False(context.CheckAlreadyCloned(parent));
            Assert.Null(context.GetClonedObject(parent));
            Assert.Same(parent, context.ResolveCloneParent(parent));
            Assert.Null(context.ResolveCloneParent(null));
        }
    }
}
