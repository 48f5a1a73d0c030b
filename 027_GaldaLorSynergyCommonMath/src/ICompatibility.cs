/*
 * Declares one check with no parameters that the implementing class answers with true or false.
 */
namespace GaldaLor.Synergy.CommonMath
{
	public interface ICompatibility
	{
		bool IsCompatible();
	}
}
