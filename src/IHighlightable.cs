/// <summary>
/// Objects that highlight or unhighlight an element by index.
/// </summary>
public interface IHighlightable
{
    void Highlight(int index);
    void UnHighlight(int index);
}
