/*
 * Keeps every AnimationState of the first Animation found on this object or its children at
 * m_fAniSetSpeed, and reapplies that speed whenever the value moves more than 0.001 from the last
 * applied speed.
 */
using UnityEngine;

public class AniSpeedControl : MonoBehaviour
{
    
    public float m_fAniSetSpeed = 1;
    private float m_fAniUseSpeed = 1;
    
	void Start () 
	{
		SetAniSpeed();
	}
	
	void Update () 
	{
        if (Mathf.Abs(m_fAniSetSpeed - m_fAniUseSpeed) > 0.001f)
        {
            SetAniSpeed();
        }
	}
	
	
	private void SetAniSpeed()
	{
		Animation anis = gameObject.transform.GetComponentInChildren<Animation>();
		foreach(AnimationState state in anis)
		{
			state.speed = m_fAniSetSpeed;
			m_fAniUseSpeed = m_fAniSetSpeed;
		}
	}
	
}
