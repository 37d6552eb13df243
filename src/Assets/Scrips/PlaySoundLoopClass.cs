/// <summary>
/// A plain object holding one public flag, playing, with no behaviour.
/// </summary>
public class PlaySoundLoopClass {
	public bool playing;
}
