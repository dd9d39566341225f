/*
 * Drives a UI slider as a health bar and tints its fill from a gradient.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;

    public Gradient gradient;

    public Image fill;
    public void SetMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;

        fill.color = gradient.Evaluate(1f);
        
    }

    public void SetHealth(int health)
    {
        slider.value = health; 
         // normalizedValue maps the value to 0..1, so 25 of 100 with a minimum of 0 gives 0.25.
         fill.color = gradient.Evaluate(slider.normalizedValue);
 
    }

}
