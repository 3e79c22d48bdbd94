// Stand-in for Unity, UI: a button and its image.
namespace UnityEngine.UI;

public class Image : Behaviour { public Sprite sprite; }
public class Button : Behaviour { public Image image; }
