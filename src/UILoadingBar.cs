/*
 * Forwards a loading progress value to the assigned progress bar and a status message to the
 * label, so both fields must be set before either setter is called.
 */
using System.Xml.Serialization;
using UnityEngine;

public class UILoadingBar : MonoBehaviour
{
    [SerializeField]
    public UIProgressBar    m_Prog;                 // 로딩 상태바
    [SerializeField]
    public UILabel          m_Label;                // 로딩 텍스트 라벨

    void Start()
    {     

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetProg( float value )
    {
        m_Prog.value = value;
    }

    public void SetLabel( string strMsg )
    {
        m_Label.text = strMsg;
    }
}
