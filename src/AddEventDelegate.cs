/// <summary>
/// - イベント実行(ObjectLinerの移動完了時)。中身はEscapeSystem.AddEventSystem、StartEventはExecuteと同じ。
/// </summary>
public class AddEventDelegate : EscapeSystem.AddEventSystem
{
	/// <summary>
	/// Takes no arguments, so any parameterless callback or message can trigger the event.
	/// </summary>
	public void StartEvent()
	{
		Execute();
	}
}
