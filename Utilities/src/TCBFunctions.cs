/*
 * Delegate type for a parameterless callback that returns a bool.
 */
namespace Utilities
{
  public delegate bool TCbBoolFunction();
}
