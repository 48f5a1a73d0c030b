/*
 * Empty placeholder class with only a parameterless constructor.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public class Test_PortBelongsToPortset
    {
        public Test_PortBelongsToPortset()
        {
        }
    }
}
