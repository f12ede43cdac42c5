/// <summary>
/// The defence control's input; BM_Block holds the shield only on Block.
/// </summary>
public enum DefenceInput
{
	None,
	Block
}
