/*
 * Callback taking an integer tag and a text value, returning text.
 */
namespace Utilities
{
  public delegate string TCBTextValueFunction(int iTag, string sValue);
}
