namespace Utilities
{
  /// <returns>Art des Captions: 0 = Tag; 1 = Keynumber</returns>
  public delegate int TCBCaptionFunction(string sCaption);
}
