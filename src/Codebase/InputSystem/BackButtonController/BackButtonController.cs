/*
 * Holds back-button handlers in registration order and, on the frame Escape goes down, invokes
 * only the newest one. Awakened must run before Register, UnRegister or Update use the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BackButtonController : Singleton<BackButtonController>
{
    private List<BackButtonSupport> stack;

    protected override void Awakened()
    {
        base.Awakened();

        stack = new List<BackButtonSupport>();
    }

    public void Register(BackButtonSupport backButton)
    {
        stack.Add(backButton);
    }

    public void UnRegister(BackButtonSupport backButton)
    {
        var foundedElement = stack.LastOrDefault(x => x == backButton);
        if (foundedElement != null)
        {
            stack.Remove(foundedElement);
        }
    }

    public void ClearAllRegistered()
    {
        stack = new List<BackButtonSupport>();
    }

    // Update is called once per frame
    private void Update ()
        {
            // An inactive or disabled top entry swallows Escape, and the entries below it are
            // never tried.
            if (Input.GetKeyDown(KeyCode.Escape) && stack.Count > 0 && stack[stack.Count - 1].IsActiveAndEnabled)
            {
                stack[stack.Count - 1].Invoke();
            }

        }
    }
