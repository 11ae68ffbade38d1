// The game's missing taiji pad (GUIManager.taijiPan), which the new-server events pad opens; no first-commit file calls more than ShowPad.
public class TaijiPanel : PadBase
{
}
