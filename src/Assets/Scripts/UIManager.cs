/*
 * Writes game values into UI elements; the energy bar fill is the value divided by its maximum, so
 * 30 of 120 fills a quarter.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private Text scoreText;

    [SerializeField]
    private Text atomLifeText;
    
    [SerializeField]
    private Image energyBar;

    public void ChangeScoreText(int value)
    {
        scoreText.text = value.ToString();
    }

    public void ChangeAtomLife(int value)
    {
        atomLifeText.text = value.ToString();
    }

    public void ChangeEnergyBarValue(float value, float maxValue)
    {
        energyBar.fillAmount = value / maxValue;
    }
}
