/*
 * Background panel: on first init it stores itself as Instance, finds the backView canvas and its
 * Image, and loads a background sprite into it; each Refresh assigns the main scene camera to that
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackView : BasePanel
{
    
    public static BackView Instance;

    public static string CLASS_NAME = "BackView";
    
    private Transform _getbackCanvas;
    private Image _backImg;
    

    public override void initUI()
    {

        
        Instance = this;

        _getbackCanvas = transform.Find("backView");
        _backImg = _getbackCanvas.Find ("Image").GetComponent<Image> ();
        SetImgBack ();
    }

    public override void Refresh()
    {
        // Without a main camera the canvas keeps whatever camera it had before.
        if (SceneCtrs.mainCameRal != null) {
            _getbackCanvas.GetComponent<Canvas> ().worldCamera = SceneCtrs.mainCameRal;
        }
    }

    private void SetImgBack()
    {
        string url = UrlConst.getTexturesUrl ("_backImg");
        Singleton<LoadAtlas>.GetInstance ().SetImgSprite (_backImg, url, string.Empty);
    }

}
