/*
 * Animates a UITexture's material. Each frame it writes a sine value, clamped from below by
 * AlphaMinValue, to the shader's _TimeValue, and it cycles a list of colors through _Color. In the
 * default mode the frame counter tick grows by tickInterval, and the color changes whenever tick
 * lands on a multiple of 360. With UseCurve set, the color changes each time elapsed time passes
 * the curve's last key. init runs from Start and prepares everything Update reads.
 */
using UnityEngine;

public class FootBoard : MonoBehaviour
{
    [Range(0.1f, 2.0f)]
    public float tickInterval = 1.0f;
    private float tick;
    [Range(0.0f, 1.0f)]
    public float AlphaMinValue;
    public bool UseCurve;
    public Color[] color;

    public AnimationCurve curve = new AnimationCurve();
    float timeCurve;
    int ColorIndex;

    UITexture uiTexture;
    // Start is called before the first frame update
    void Start()
    {
        init();
    }

    void init()
    {
        timeCurve = 0.0f;
        ColorIndex = 0;
        MaxColorIndex = 0;
        // An empty or missing color list is replaced by one black entry, so color[ColorIndex]
        // always has an element. MaxColorIndex stays 0 in that case, so the wrap checks reset the
        // index to 0 on every step.
        if (color != null && color.Length > 0)
        {
            MaxColorIndex = color.Length;
        }
        else
        {
            color = new Color[1];
            color[0] = new Color(0, 0, 0);
        }
        uiTexture = transform.GetComponent<UITexture>();

        initFrame = false;
    }

    int MaxColorIndex;

    bool initFrame;

    // Update is called once per frame
    void Update()
    {
        if (uiTexture != null)
        {
            if(uiTexture.drawCall != null)
            {
                // The starting color is pushed only once, on the first Update in which the draw
                // call exists.
                if (initFrame == false)
                {
                    initFrame = true;
                    uiTexture.drawCall.dynamicMaterial.SetColor("_Color", color[ColorIndex]);
                }

                if (UseCurve == true)
                {
                    float curveValue = curve.Evaluate(timeCurve);
                    float Offset = Mathf.Lerp(-180, 180, curveValue);
                    float value = Mathf.Sin((tick % 360f) * Mathf.Deg2Rad);

                    if (Mathf.Sin((tick % 360f) * Mathf.Deg2Rad) < AlphaMinValue)
                    {
                        value = AlphaMinValue;
                    }
                    uiTexture.drawCall.dynamicMaterial.SetFloat("_TimeValue", value);

                    timeCurve += Time.smoothDeltaTime;
                    if (curve.length >= 2)
                    {
                        // When the time passes the last key, it restarts at the first key's time
                        // and the next color is applied. With fewer than two keys the color never
                        // changes in this mode.
                        if (timeCurve >= curve[curve.length - 1].time)
                        {
                            timeCurve = curve[0].time;

                            ColorIndex++;
                            if (ColorIndex >= MaxColorIndex)
                                ColorIndex = 0;
                            uiTexture.drawCall.dynamicMaterial.SetColor("_Color", color[ColorIndex]);
                        }
                    }
                }
                else
                {
                    tick += tickInterval;
                    float value = Mathf.Sin((tick % 360f) * Mathf.Deg2Rad);
                    // This is the sine of the angle in degrees, clamped from below. At tick 270
                    // the sine is -1, so the shader receives AlphaMinValue instead.
                    if (Mathf.Sin((tick % 360f) * Mathf.Deg2Rad) < AlphaMinValue)
                    {
                        value = AlphaMinValue;
                    }
                    uiTexture.drawCall.dynamicMaterial.SetFloat("_TimeValue", value);
                    // With tickInterval 1.0, tick reaches exactly 360, 720 and so on, so the color
                    // advances every 360 frames.
                    if ((tick % 360) == 0f)
                    {
                        ColorIndex++;
                        if (ColorIndex >= MaxColorIndex)
                            ColorIndex = 0;
                        uiTexture.drawCall.dynamicMaterial.SetColor("_Color", color[ColorIndex]);
                    }
                }
            }
            
        }
    }

}
