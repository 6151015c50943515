/*
 * Four delegate types: text read, text write, reconnect, and request with timeout.
 */
namespace Utilities
{
  public delegate string TReadData();

  public delegate bool TReconnect();

  public delegate string TRequestCommonAnswer(string sRequest, int iTimeOut);

  public delegate bool TWriteData(string sData);
}
