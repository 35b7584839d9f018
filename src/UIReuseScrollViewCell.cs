using UnityEngine;

/// <summary>
/// One row of a UIReuseGrid; the grid hands it its data through UpdateData.
/// </summary>
public class UIReuseScrollViewCell : MonoBehaviour
{
	public virtual void UpdateData(IReuseCellData CellData)
	{
	}
}
