/*
 * Hosts a UI_DeckInfo instance that is created on the first refresh and kept afterwards.
 * RefreshSetting opens a loading indicator and then instantiates the deck info from a prefab. If
 * no prefab is assigned, it loads one by name from an asset bundle first. Creation goes through a
 * CommonDefine.CreateObject coroutine, and the indicator closes once SetDeckInfo has been called
 * on the new instance.
 */
using UnityEngine;

public class UIPanel_DeckInfo : UI_Panel
{
    public GameObject m_DeckInfo_Prefabs;
    private UI_DeckInfo m_DeckInfo;

    private bool m_isInvalidateState;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        RefreshSetting();
    }

    private void RefreshSetting()
    {
        if (m_isInvalidateState == false)
        {
            return;
        }

        // The null check means later refreshes reuse the existing instance instead of creating
        // another.
        if (m_DeckInfo == null)
        {
            UI.OpenIndicator();

            if (this.m_DeckInfo_Prefabs == null)
            {
                string strLoadName = "UI_DeckInfo";
                AssetBundleManager.LoadUI(strLoadName,
                    (m_DeckInfo_Prefabs) => {

                        if (m_DeckInfo_Prefabs != null)
                        {
                            StartCoroutine(CommonDefine.CreateObject(m_DeckInfo_Prefabs, this.transform, (asset) =>
                            {
                                // SetDeckInfo and CloseIndicator run only when the created object
                                // is non-null.
                                if (asset != null)
                                {
                                    m_DeckInfo = asset.GetComponent<UI_DeckInfo>();
                                    m_DeckInfo.SetDeckInfo(true, true);
                                    UI.CloseIndicator();
                                }
                            }));
                        }
                    }
                    );
                
            }
            else
            {
                StartCoroutine(CommonDefine.CreateObject(this.m_DeckInfo_Prefabs, this.transform, (asset) =>
                {
                    if (asset != null)
                    {
                        m_DeckInfo = asset.GetComponent<UI_DeckInfo>();
                        m_DeckInfo.SetDeckInfo(true, true);
                        UI.CloseIndicator();
                    }
                }));
            }
        }
    }
}
