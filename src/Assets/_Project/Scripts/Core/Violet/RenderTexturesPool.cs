/*
 * Pools render textures by exact size, moving each one between an available list and an in-use
 * list. Acquire reuses a matching free texture or creates one, then labels it. Return relabels it
 * and moves it back to available for later reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class RenderTexturesPool : Singleton<RenderTexturesPool>
{
    //  VARIABLES  //
    public List<RenderTexture> available;
    public List<RenderTexture> inUse;


    ////////////////////////
    //  INIT & TERMINATE  //
    ////////////////////////
    protected override void Awakened()
    {
        available = new List<RenderTexture>();
        inUse = new List<RenderTexture>();
    }


    /////////////
    //  PUBLIC //
    /////////////
    public RenderTexture Acquire(Vector2Int size, string name = "Acquired")
    {
        RenderTexture rt = GetFromPool(size);
        // The name gets the size appended, as in "Acquired 256x128".
        rt.name = string.Format("{0} {1}x{2}", name, rt.width, rt.height);

        return rt;
    }

    public void Return(RenderTexture rt)
    {
        rt.name = string.Format("InPool {0}x{1}", rt.width, rt.height);

        int index = inUse.IndexOf(rt);
        // A texture not in inUse gives index -1, and RemoveAt throws.
        inUse.RemoveAt(index);

        available.Add(rt);
    }


    /////////////
    //  PRIVATE  //
    /////////////
    private RenderTexture GetFromPool(Vector2Int size)
    {
        // The first free texture whose width and height both match is taken.
        for (int i = 0; i < available.Count; i++)
        {
            if (available[i].width == size.x && available[i].height == size.y)
            {
                return AquireFromIndex(i);
            }
        }

        Spawn(size);
        // Spawn appends to available, so the last index is the new texture.
        return AquireFromIndex(available.Count - 1);
    }

    private RenderTexture AquireFromIndex(int index)
    {
        RenderTexture rt = available[index];
        available.RemoveAt(index);
        inUse.Add(rt);

        return rt;
    }

    private void Spawn(Vector2Int size)
    {
        // The last argument asks for a 32-bit depth buffer.
        RenderTexture rt = new RenderTexture(size.x, size.y, 32);
        available.Add(rt);
    }
}
