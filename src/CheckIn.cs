/// <summary>
/// Four-valued enum with members NONE, FORWORD, BACKWORD and BOTH, numbered 0 to 3 in that order.
/// </summary>
public enum CheckIn { NONE, FORWORD, BACKWORD, BOTH }
