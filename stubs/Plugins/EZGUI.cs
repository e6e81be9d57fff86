// Stand-in for EZ GUI, the sprite-based UI plugin: its widgets keep their state only; nothing is drawn.
using UnityEngine;

public interface IUIListObject
{
	GameObject gameObject { get; }
}

public class UIProgressBar : MonoBehaviour
{
	float m_value;
	public float Value { get => m_value; set => m_value = Mathf.Clamp01(value); }
}

public class UIPanel : MonoBehaviour { }

public class UIPanelManager : MonoBehaviour
{
	public UIPanel CurrentPanel { get; private set; }
	public void BringIn(string panelName)
	{
		foreach (UIPanel p in GetComponentsInChildren<UIPanel>(true))
			if (p.name == panelName) { CurrentPanel?.gameObject.SetActive(false); CurrentPanel = p; p.gameObject.SetActive(true); }
	}
	public void Dismiss()
	{
		CurrentPanel?.gameObject.SetActive(false);
		CurrentPanel = null;
	}
}

public class UIBtnChangePanel : MonoBehaviour
{
	public UIPanelManager panelManager;
}
