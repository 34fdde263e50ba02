using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the icons kept under Resources/&lt;path&gt;/&lt;name&gt; and caches them. A missing icon
/// gives "dummy01", which is not cached.
/// </summary>
public class SpriteManager : MonoBehaviour
{
    private Dictionary<string, Sprite> loadedSprites = new Dictionary<string, Sprite>();

    public Sprite getSprite(string path, string name)
    {
        string key = path + "/" + name;
        Sprite sprite;
        if (!loadedSprites.TryGetValue(key, out sprite))
        {
            sprite = Resources.Load<Sprite>(key);
            if (sprite == null)
            {
                return Resources.Load<Sprite>("dummy01");
            }
            loadedSprites.Add(key, sprite);
        }
        return sprite;
    }
}
