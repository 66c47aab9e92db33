/// <summary>
/// Stage 06 manager. Its locks use only GameManager's members.
/// </summary>
public class Manager06 : GameManager {
}
