namespace TimeGuy
{
    /// <summary>
    /// Scenery; SCALE is the scale every sprite is drawn at.
    /// </summary>
    public class AmbientEntity : Entity
    {
        public const float SCALE = 4f;
    }
}
