/*
 * Groups enhancement materials as two parallel lists and one extra integer.
 */
using UnityEngine;
using System.Collections.Generic;

public struct EnhanceMat{
    	public List<int>	m_ListItemID;	//素材にしたデータテーブルの強化素材アイテムのid.
		public List<int>	m_ListItemCount;//素材にしたデータテーブルの強化素材アイテムの使用数.
		public int m_nOverLab;
}
