/*
 * Declares one conversion that returns a storage amount as a decimal number of bytes.
 */
namespace GaldaLor.Synergy.CommonMath.Units
{
	public interface IConvertToByte
	{
		decimal ToByte();
	}
}
