/*
 * Keeps a Text or TextMesh on the same object in step with the current language. On Awake it
 * registers in Language.LangTexts so that Language.Change can refresh it, and it uses the
 * GameObject's name as the lookup key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangText : MonoBehaviour
{
    private Text textUI;
    private TextMesh textMesh;

    void Awake()
    {
        Language.LangTexts.Add(this);
        
        textUI = GetComponent<Text>();
        textMesh = GetComponent<TextMesh>();
        
        UpdateLang();
    }
    
    void OnDestroy()
    {
        Language.LangTexts.Remove(this);
    }
    
    public void UpdateLang()
    {
        if (textUI) {
            textUI.text = Language.Get(gameObject.name);
        }
        
        if (textMesh) {
            textMesh.text = Language.Get(gameObject.name);
        }
    }
}
