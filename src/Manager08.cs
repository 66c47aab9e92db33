/// <summary>
/// Stage 08 manager. Its locks use only GameManager's members.
/// </summary>
public class Manager08 : GameManager {
}
