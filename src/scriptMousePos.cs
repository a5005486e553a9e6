/*
 * Moves this object each frame to the world point under the mouse for a tk2dCamera. Start works
 * out per-axis scale factors from the target and native resolutions. Update centres the mouse
 * position, divides it by those factors and then by the camera's pixels per meter.
 */
using UnityEngine;

public class scriptMousePos : MonoBehaviour 
{
	tk2dCamera m_camera=null;
	
	float m_fDivX = 1.0f;
	float m_fDivY = 1.0f;
	
	//--------------------------------
	void Start () 
    {
		m_camera = (tk2dCamera)Camera.main.GetComponent("tk2dCamera");
	
		m_fDivX = m_camera.TargetResolution.x/m_camera.NativeResolution.x;
		m_fDivY = m_camera.TargetResolution.y/m_camera.NativeResolution.y;
	
		// The larger factor is corrected down to the fitted scale. For example, a native 960x640
		// on a 1920x1080 target gives 2 and 1.6875. X then becomes round(960*1.6875)/1920*2, which
		// is 1.6875.
		if(m_fDivX>m_fDivY)
        {
            float fRoundedX = Mathf.Round(m_camera.NativeResolution.x*m_fDivY);
            float fRatio = fRoundedX/m_camera.TargetResolution.x;
            m_fDivX *= fRatio;
        }
        else
        {
            float fRoundedY = Mathf.Round(m_camera.NativeResolution.y*m_fDivX);
            float fRatio = fRoundedY/m_camera.TargetResolution.y;
            m_fDivY *= fRatio;
        }
	}
	
	//------------------------------------
	void Update () 
    {
		float fX=Input.mousePosition.x;
		float fY=Input.mousePosition.y;

		//screen to camera !
		fX-=((float)Screen.width/2);
		fY-=((float)Screen.height/2);

		//devide!
		fX/=m_fDivX;
		fY/=m_fDivY;
	
		//camera to world!
		fX/=m_camera.CameraSettings.orthographicPixelsPerMeter;
		fY/=m_camera.CameraSettings.orthographicPixelsPerMeter;
	
		//set position!
		gameObject.transform.position=new Vector2(fX,fY);
	}
}
