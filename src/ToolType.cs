/// <summary>
/// Tool kinds; ReturnRoomTools gives none for rooms outside 1 to 8.
/// </summary>
public enum ToolType { none, duster, brush, sponge, broom }
