/*
 * Component holding editable unit and hero selections, with an eight-slot unitList whose entries
 * start at zero.
 */
using UnityEngine;

public class TempData : MonoBehaviour {

    public int[] unitList = new int[8];
    public int hero1 = 0;
    public int hero2 = 0;
    public int hero3 = 0;
    public int heroPassive1 = 0;
    public int heroPassive2 = 0;
    public int heroPassive3 = 0;
    public int allHeroLvUp = 0;
    
    
}
