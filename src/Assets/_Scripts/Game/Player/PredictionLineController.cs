/*
 * Draws up to three aiming guides for the current weapon's shot pattern by forwarding calls to a
 * main, a left and a right PredictionLine. SetWeaponShootType must be called before
 * DrawDottedLine, which uses the stored type to pick the lines to show; colour and support-line
 * settings go to all three alike.
 */
using UnityEngine;

public class PredictionLineController : ManagedGameObject
{
    private int m_weaponShootType;
	public PredictionLine m_predictionLineMain;
	public PredictionLine m_predictionLineLeft;
	public PredictionLine m_predictionLineRight;

	void Awake()
	{
	}

	public override void OnInitialize()
	{

	}

	public override void OnDisabled()
	{

	}

	public override void OnRecycled(ManagedGameObject prefab)
	{

	}

    public void SetWeaponShootType (int weaponShootType)
    {
        m_weaponShootType = weaponShootType;
    }

	public void SetEnableSupportLine(bool flag)
	{
		m_predictionLineMain.SetEnableSupportLine (flag);
		m_predictionLineLeft.SetEnableSupportLine (flag);
		m_predictionLineRight.SetEnableSupportLine (flag);
	}

    /// <summary>
    /// Any type other than 1, 2 or 3 leaves all three lines as they were.
    /// </summary>
    public void DrawDottedLine(Vector2 dir)
    {
        // Types 1 and 3 show only the main line; the side lines are hidden in case an earlier
        // type-2 draw left them visible.
        if (m_weaponShootType == 1)
        {
            m_predictionLineMain.ShowPredictionLine(dir);
            m_predictionLineLeft.HidePredictionLine();
            m_predictionLineRight.HidePredictionLine();
        }
        else if (m_weaponShootType == 2)
        {
            // For type 2 a zero direction hides all three lines, while types 1 and 3 pass it
            // straight to the main line.
            if (dir == Vector2.zero)
            {
                m_predictionLineMain.HidePredictionLine();
                m_predictionLineLeft.HidePredictionLine();
                m_predictionLineRight.HidePredictionLine();
            }
            else
            {
                // The side lines sit 15 degrees either side of the aim and are unit vectors
                // whatever the length of dir; for example, an aim of (0,1) at 90 degrees gives 75
                // and 105.
                float tempAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                Vector2 leftDir = Vector2.zero;
                leftDir.x = Mathf.Cos((tempAngle - 15.0f) * Mathf.Deg2Rad);
                leftDir.y = Mathf.Sin((tempAngle - 15.0f) * Mathf.Deg2Rad);
                Vector2 rightDir = Vector2.zero;
                rightDir.x = Mathf.Cos((tempAngle + 15.0f) * Mathf.Deg2Rad);
                rightDir.y = Mathf.Sin((tempAngle + 15.0f) * Mathf.Deg2Rad);
                m_predictionLineMain.ShowPredictionLine(dir);
                m_predictionLineLeft.ShowPredictionLine(leftDir);
                m_predictionLineRight.ShowPredictionLine(rightDir);
            }
        }
        else if (m_weaponShootType == 3)
        {
            m_predictionLineMain.ShowPredictionLine(dir);
            m_predictionLineLeft.HidePredictionLine();
            m_predictionLineRight.HidePredictionLine();

        }
    }

    public void SetPredictionLineColor(Color color)
    {
        m_predictionLineMain.ChangeColor(color);
        m_predictionLineLeft.ChangeColor(color);
        m_predictionLineRight.ChangeColor(color);
    }
}
