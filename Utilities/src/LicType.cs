/*
 * Licence states 0 to 4; an unset LicType defaults to ltUnknown.
 */
namespace Utilities
{
  public enum LicType
  {
    ltUnknown = 0,
    ltNotLicenced = 1,
    ltLimited = 2,
    ltUnlimited = 3,
    ltNoLicence = 4
  }
}
