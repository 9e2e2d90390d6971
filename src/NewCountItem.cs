using UnityEngine;

/// <summary>
/// The small count badge ("NewCount") on a button: hidden at 0, otherwise the count on its Label
/// child; red or green as the caller marks it.
/// </summary>
public class NewCountItem : MonoBehaviour
{
	private int amount = 0;

	public int Amount
	{
		get { return amount; }
		set
		{
			amount = value;
			gameObject.SetActive(amount > 0);
			Transform label = transform.Find("Label");
			if (label)
			{
				label.GetComponent<UILabel>().text = amount.ToString();
			}
		}
	}

	public void TurnRed()
	{
		SetColor(Color.red);
	}

	public void TurnGreen()
	{
		SetColor(Color.green);
	}

	private void SetColor(Color color)
	{
		UISprite bg = GetComponent<UISprite>();
		if (bg)
		{
			bg.color = color;
		}
	}
}
