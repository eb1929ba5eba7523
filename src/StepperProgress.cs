/*
 * Shows a row of step indicators built from the first child Image. The other children are removed,
 * the first is cloned until there are maxSteps images, and each image whose index is below the
 * current step gets the on sprite and color. SetStep and Increase change a reactive value, and the
 * subscription made in Start repaints the row.
 */
using System.Collections.Generic;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

public class StepperProgress : MonoBehaviour
{
    public Sprite spriteOn;
    public Sprite spriteOff;
    public Color colorOn = Color.white;
    public Color colorOff = Color.white;
    [Range(1, 100)]
    public int maxSteps = 10;

    private IntReactiveProperty currentStep = new IntReactiveProperty(0);
    private List<Image> imgs = new List<Image>();

    private void Start()
    {
        if (transform.childCount < 1)
        {
            return;
        }
        var img = transform.GetChild(0).GetComponent<Image>();
        if (!img) return;
        imgs.Add(img);
        // Runs from the last child down to index 1, so the template at index 0 survives.
        for ( var i = transform.childCount - 1; i > 0; i-- )
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        for (var i = 1; i < maxSteps; i++)
        {
            var newImg = Instantiate(img.gameObject, transform).GetComponent<Image>();
            imgs.Add(newImg);
        }

        currentStep.Subscribe(x =>
        {
            for (var i = 0; i < imgs.Count; i++)
            {
                // Step 0 lights none of the images; step maxSteps lights all of them.
                var isOn = i < x;
                imgs[i].sprite = isOn ? spriteOn : spriteOff;
                imgs[i].color = isOn ? colorOn : colorOff;
            }
        }).AddTo(this);
    }

    /// <summary>
    /// Set step
    /// </summary>
    /// <returns>True, if performed, false if there is no more space</returns>
    public bool SetStep(int step)
    {
        // With maxSteps 10, SetStep(12) shows 10 and returns false, and SetStep(−1) shows 0 and
        // also returns false.
        var newStep = Mathf.Clamp(step, 0, maxSteps);
        currentStep.Value = newStep;
        return newStep == step;
    }

    /// <summary>
    /// Increment current step
    /// </summary>
    /// <param name="curStep">Current step</param>
    /// <returns>True, if performed, false if there is no more space</returns>
    public bool Increase(out int curStep)
    {
        // At the last step this returns false and curStep stays at maxSteps.
        var done = SetStep(currentStep.Value + 1);
        curStep = currentStep.Value;
        return done;
    }
}
