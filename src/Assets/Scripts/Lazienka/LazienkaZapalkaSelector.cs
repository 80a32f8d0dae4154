/*
 * Makes a clicked match the builder's held match if the scene still lists it, parenting it to the
 * first slot, then passes the click on to the builder.
 */
using UnityEngine;

public class LazienkaZapalkaSelector : MonoBehaviour
{
    public LazienkaTratwaBuilder builder;
    public ButtonBase button;

    void Start()
    {
        button.OnClick += new OnButtonClick(Click);
        builder = GameObject.Find("/Scena/TratwaBuilder").GetComponent<LazienkaTratwaBuilder>();
    }

    public void Click(InputPhase inputPhase, ButtonBase button)
    {
        if (builder.scena.zapalki.Contains(gameObject))
        {
            builder.zapalka = gameObject;
            builder.zapalka.transform.parent = builder.slots[0];
        }

        builder.Click(inputPhase, button);
    }
}
