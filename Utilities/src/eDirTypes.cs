/*
 * Directory kinds numbered 0 to 11; an unset eDirTypes defaults to Config.
 */
namespace Utilities
{
  public enum eDirTypes
  {
    Config = 0,
    Data = 1,
    Resources = 2,
    Logging = 3, 
    Trigger = 4,
    Documentation = 5,
    Work = 6,
    ScreenDef = 7,
    OnlValDef = 8,
    Templates = 9,
    Prog = 10,
    Reports = 11,
  
  }
}
