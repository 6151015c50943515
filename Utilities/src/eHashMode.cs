/*
 * Hash algorithm choices 0 to 5; an unset value defaults to MD5.
 */
namespace Utilities
{
  public enum eHashMode
  {
    MD5 = 0,
    SHA1 = 1, 
    SHA256 = 2,
    SHA384 = 3,
    SHA512 = 4,
    RIPEMD160 = 5
  }
  
}
