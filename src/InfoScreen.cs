/*
 * Backs the info panel's UI buttons: one hides the panel by deactivating its GameObject, and the
 * others pass an inspector-set URL to Application.OpenURL so the platform opens it outside the
 * app.
 */
using UnityEngine;

public class InfoScreen : MonoBehaviour {

    public string urlMarkers;
	public string _urlOfficialSite;
	public string _urlOfficialSiteHrv;
	public string _urlOfficialSiteFit;
	public string _urlOfficialSiteCivic;

	public void Back()
	{
		gameObject.SetActive(false);
	}

    public void DownloadMarkers() {
        Application.OpenURL(urlMarkers);
    }

	public void GoToOfficialSiteFit()
	{
		Application.OpenURL(_urlOfficialSiteFit);
	}

	public void GoToOfficialSiteHrv()
	{
		Application.OpenURL(_urlOfficialSiteHrv);
	}

	public void GoToOfficialSiteCivic()
	{
		Application.OpenURL(_urlOfficialSiteCivic);
	}
	
	public void GoToOfficialSite()
	{
		Application.OpenURL(_urlOfficialSite);
	}
}
