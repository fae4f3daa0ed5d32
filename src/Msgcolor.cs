/// <summary>
/// The colours of GameManager.showMsgNotification.
/// </summary>
public enum Msgcolor {
	red,
	green,
	white
}
