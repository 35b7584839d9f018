/*
 * Shows the loading screen: one index picks the background texture, the character texture and the
 * character caption. Awake finds both texture widgets by child path, and Start picks index 0 in
 * single test mode, or the number from GameFramework otherwise.
 */
using UnityEngine;

#pragma warning disable 0618
public class PVELoading : MonoBehaviour {

    public UITexture m_MainTexture;
    public UITexture m_CharacterTexture;
    public Texture2D[] m_ListTexture;
    public Texture2D[] m_ListTexture_Character;
    public LoadingSceneDescription[] m_ListObejct_Character_Text;
    public long[] m_longCharacterCode;
    
    public void Awake()
    {
        m_MainTexture = transform.Find("Screen/BackSceneTex").GetComponent<UITexture>();
        m_CharacterTexture = transform.Find("Screen/BackCharTex").GetComponent<UITexture>();
    }

	void Start () 
    {
        int _selectNumber = 0;
        int _descNumber = 0;
        if(GameWorld.Get()._singleTestMode)
        {
            _selectNumber = 0;
            _descNumber = 0;
        }
        else
        {
            _selectNumber = GameFramework.Instance.GetSelectLoadingTextureNumber();
            _descNumber = GameFramework.Instance.GetSelectLoadingDescNumber();
        }
        // One index reads four arrays, so they must be filled to the same length and in matching
        // order.
        m_MainTexture.mainTexture = m_ListTexture[_selectNumber];
        m_CharacterTexture.mainTexture = m_ListTexture_Character[_selectNumber];
        m_ListObejct_Character_Text[_selectNumber].SetCharacterText( m_longCharacterCode[_selectNumber] );

    }
	
	void Update () 
    {
	
	}


}
