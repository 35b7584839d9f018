/*
 * Finds a next-step button under this object and keeps it hidden until ViewNextStep shows it; a
 * click hides it again and advances the PVE game process.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVEStageNext : MonoBehaviour
{
    public UIButton _buttonNextStep;
    public PVEStageNext()
    {

    }
    
    void Awake()
    {
        InitializeElement();
    }

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    //初始化元素
    public void InitializeElement()
    {
        _buttonNextStep = transform.Find(PVEPath._nextstep).GetComponent<UIButton>();
        // The handler is bound by its method name as a string, so renaming OnClickNextStep breaks
        // the click without a compile error.
        _buttonNextStep.onClick.Add(new EventDelegate(this, "OnClickNextStep"));
        _buttonNextStep.gameObject.SetActive(false);
    }

    public void ViewNextStep(bool view)
    {
        _buttonNextStep.gameObject.SetActive(view);
    }
    //下一步
    public void OnClickNextStep()
    {
        print("click next step");
        ViewNextStep(false);
        PVEGame.Get().PVEProcessDo();
    }
}
