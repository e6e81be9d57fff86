using UnityEngine;

public class BackgroundResize : MonoBehaviour
{
    public enum RESIZE_KIND
    {
        /// <summary>
        /// 무조건 왼쪽 위 기준으로 늘립니다
        /// </summary>
        UPPER_LEFT_ALIGN,

        /// <summary>
        /// 중심에서 4구석으로 4픽셀만큼 늘려줍니다
        /// 단, 최소 해상도보다는 작게 늘리지 않습니다
        /// </summary>
        STRECH_FROM_CENTER,

        /// <summary>
        /// 중심에서 4구석으로 화면 크기의 2/3 비율만큼 늘려줍니다.
        /// 단, 최소 해상도보다는 작게 늘리지 않습니다
        /// </summary>
        STRECH_TO_SCREEN
    }

    /// <summary>
    /// Serialized as an int, so the order of RESIZE_KIND members must stay fixed for saved scenes.
    /// </summary>
    public RESIZE_KIND resizeKind;

    private Transform myTransform;

    /// <summary>
    /// Start runs once, before the first frame this component is enabled.
    /// </summary>
    private void Start()
	{
		myTransform = transform;
		Vector3 scale = myTransform.localScale;
		switch (resizeKind)
		{
			case RESIZE_KIND.UPPER_LEFT_ALIGN:
				Vector3 upperLeft = myTransform.position + new Vector3(-scale.x / 2, scale.y / 2, 0);
				myTransform.localScale = new Vector3(Screen.width, Screen.height, scale.z);
				myTransform.position = upperLeft + new Vector3(Screen.width / 2f, -Screen.height / 2f, 0);
				break;
			case RESIZE_KIND.STRECH_FROM_CENTER:
				myTransform.localScale = new Vector3(Mathf.Max(scale.x, Screen.width + 8), Mathf.Max(scale.y, Screen.height + 8), scale.z);
				break;
			case RESIZE_KIND.STRECH_TO_SCREEN:
				myTransform.localScale = new Vector3(Mathf.Max(scale.x, Screen.width * 4 / 3f), Mathf.Max(scale.y, Screen.height * 4 / 3f), scale.z);
				break;
		}
	}
}
