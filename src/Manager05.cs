/// <summary>
/// Stage 05 manager. Its locks use only GameManager's members.
/// </summary>
public class Manager05 : GameManager {
}
