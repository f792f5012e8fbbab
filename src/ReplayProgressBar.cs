/*
 * Stretches its image sideways each frame by the replay manager's progress value. The value is
 * used directly as the x scale, so 1 fills the full width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayProgressBar :MonoBehaviour
{
	private Image progressImage;
	// Use this for initialization
	void Start()
	{
		progressImage = this.gameObject.GetComponent<Image>();
	}

	void Update()
	{
		float progress = ReplayManager.Instance().CurrentReplayProgressPCT();

		Vector3 scale = progressImage.rectTransform.localScale;
		scale.x = progress;
		progressImage.rectTransform.localScale = scale;
	}
}
