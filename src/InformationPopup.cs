/*
 * Shows rotating spec lines for the chosen car. When GameManager raises OnCarSelected, CarSelected
 * picks one of three string arrays and shows a random line at once, and Update then swaps in a
 * different random line every _timeBetweenTexts seconds. The subscription made in Awake is removed
 * in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationPopup : MonoBehaviour 
{
	[SerializeField] private Text _txtInfo;
	[SerializeField] private float _timeBetweenTexts = 3;
	[SerializeField] private GameManager _gameManager;

	/// <summary>
	/// Lines for car index 0; each entry is shown whole in _txtInfo.
	/// </summary>
	private string[] _infoCivic = {"Motor 4 cilindros 16 válvulas 1997 cm3 (EX y EX-L) y 1498 cm3 (EX-T).",
		"Potencia 154CV (EX y EX-L) y 173 (EX-T).",
		"Sistema de inyección de combustible PGM-FI (EX y EX-L) y DIRECTA (EX-T).",
		"Transmisión CVT (EX).",
		"Transmisión CVT de 7 velocidades con Paddle Shift en el volante (EX-L y EX-T).",
		"Dirección asistida eléctricamente progresiva (MA – EPS).",
		"Frenos a disco delanteros ventilados y traseros sólidos.",
		"Neumáticos 215/50 R17” 91V.",
		"Llantas aleación R17” x 7.0J – BLACK (EX) – DIAMANTADAS ( EX-L y EX-T).",
		"Airbags delanteros (SRS), laterales para conductor y acompañante (SRS) y laterales tipo cortina para pasajeros delanteros y traseros (SRS).",
		"ABS (anti-lock braking system), EBD (electronic brake distribution), BA (Brake assistance)."};

	private string[] _infoFit = {"Motor 4 cilindros 16 válvulas 1498 cm3.",
		"Potencia 132CV.",
		"Sistema de inyección de combustible DIRECTA.",
		"Transmisión CVT de 7 velocidades con Paddle Shift en el volante.",
		"Dirección asistida eléctricamente progresiva (EPS).",
		"Frenos a disco delanteros ventilados y traseros a tambor.",
		"Neumáticos 185/55 R16”.",
		"Llantas aleación R16” x 6.0J.",
		"Airbags delanteros (SRS).",
		"ABS (anti-lock braking system) y EBD (electronic brake distribution)."};

	private string[] _infoHRV = {"Motor 4 cilindros 16 válvulas 1799 cm3.",
		"Potencia 140CV (EX y EX-L) y 173 (EX-T).",
		"Sistema de inyección de combustible PGM-FI.",
		"Transmisión CVT (LX).",
		"Transmisión CVT de 7 velocidades con Paddle Shift en el volante (EX y EXL).",
		"Dirección asistida electrónicamente (EPS).",
		"Frenos a disco delanteros ventilados y traseros sólidos.",
		"Neumáticos 215/55 R17”.",
		"Llantas aleación R17” x 7.0J.",
		"Airbags delanteros (SRS), laterales para conductor y acompañante (SRS) y laterales tipo cortina para pasajeros delanteros y traseros (SRS).",
		"ABS (anti-lock braking system), EBD (electronic brake distribution), BA (Brake assistance)."};

	private string currentText = string.Empty;
	private string[] texts;
	
	private float currentTime;
	private int currentIndex = 0;
	
	private void Awake()
	{
		GameManager.OnCarSelected += CarSelected;
	}

	private void Update()
	{
		// No facts until a car is selected.
		if (texts == null)
			return;

		currentTime += Time.deltaTime;
		
		if (currentTime >= _timeBetweenTexts) 
		{
			// Reset to zero rather than subtracting, so time past the threshold is dropped: with 3
			// seconds and frames of 0.4 s, the switch happens at 3.2 s.
			currentTime = 0;
			
			// The int overload of Random.Range excludes the upper bound, so with 11 lines this
			// yields 0 to 10.
			int newIndex = Random.Range(0, texts.Length);
			
			// Redraw until the index differs from the line on screen, so the same line is never
			// shown twice in a row.
			while (newIndex == currentIndex) {
				newIndex = Random.Range(0, texts.Length);
			}
			
			currentIndex = newIndex;
			
			_txtInfo.text = texts[newIndex];

		}
	}

	private void CarSelected(int index) 
	{
		switch (index)
		{
			case 0:
				texts = _infoCivic;
				break;
			
			case 1:
				texts = _infoFit;
				break;
			
			case 2:
				texts = _infoHRV;
				break;
		}

		// A random starting line is shown at once; currentTime is not reset, so the next change
		// may come sooner than a full interval.
		currentIndex = Random.Range(0, texts.Length);
		
		_txtInfo.text = texts[currentIndex];
	}

	private void OnDestroy()
	{
		// Without this the static event would keep calling CarSelected on a destroyed object.
		GameManager.OnCarSelected -= CarSelected;
	}
}
