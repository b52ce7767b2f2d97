/// <summary>
/// Kinds of tappable item, set on Article.at: pickup, trap or bomb.
/// </summary>
public enum ArticleType
{
	Normal,
	Trap,
	Bomb
}
