/*
 * One string constant whose value is a single space character.
 */
namespace Utilities
{
  public static class ConstDSfG
  {
    public const string C_DSfGAdr_VirtEntity = " ";
  }
}
