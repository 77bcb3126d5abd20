/*
 * Shows a weapon grade as a pattern of stars on a 3x3 grid of images. Grades 1 to 5 use the yellow
 * sprite, and grades 6 to 10 repeat the same five patterns with the green sprite. Any other value
 * leaves the images as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagedGradeStar : ManagedGameObject {
	public Sprite m_yellowStar;
	public Sprite m_greenStar;

	/// <summary>
	/// The patterns index this array as a 3x3 grid written row by row, so it needs at least nine
	/// entries.
	/// </summary>
	public Image[] m_starImg;

	public override void OnDisabled ()
	{
	}
	
	public override void OnInitialize ()
	{
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
	}

	/// <summary>
	/// Each branch builds a nine-flag mask, sets the star sprite only on flagged cells and passes
	/// every cell's flag to SetEnable, so stars left from an earlier grade are turned off. E.g.
	/// grade 4 lights indices 1, 3, 5 and 7, a diamond around an empty centre, and grade 9 shows
	/// the same diamond in green.
	/// </summary>
	protected void InternalShowWeaponGrade(int starCount) {
		if (starCount == 1) {
			// A single star in the centre cell, index 4.
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				false,  true,	false, 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 2) {
			// Two stars at the ends of the middle row, indices 3 and 5.
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				 true,  false,	true , 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 3) {
			// Three stars on the diagonal, indices 2, 4 and 6.
			bool[] bools = new bool[9] { 
				false,	false,	 true, 
				false,  true,	false, 
				 true,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 4) {
			bool[] bools = new bool[9] { 
				false,		 true,		false, 
				 true,  	false,		 true , 
				false,		 true,		false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 5) {
			// Five stars: the four corners plus the centre, indices 0, 2, 4, 6 and 8.
			bool[] bools = new bool[9] { 
				true	, false,	true, 
				false   , true,		false , 
				 true	, false,	true
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 6) {
			// From grade 6 the patterns start over in green, so grade n+5 uses grade n's layout.
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				false,  true,	false, 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 7) {
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				 true,  false,	true , 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 8) {
			bool[] bools = new bool[9] { 
				false,	false,	 true, 
				false,  true,	false, 
				 true,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 9) {
			bool[] bools = new bool[9] { 
				false,		 true,		false, 
				 true,  	false,		 true , 
				false,		 true,		false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (starCount == 10) {
			bool[] bools = new bool[9] { 
				true	, false,	true, 
				false   , true,		false , 
				 true	, false,	true
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;	
				m_starImg [i].SetEnable (bools[i]);
			}
		}
	}
}
