using UnityEngine;

public class DamageTexture : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void TurnOffDamageTexture()
    {
        // Disables the whole GameObject and its children, not just this component.
        this.gameObject.SetActive(false);
    }
}
