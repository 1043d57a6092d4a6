/// <summary>
/// Defines six named values numbered one through six, with no member equal to zero.
/// </summary>
public enum Loai
{
    Tom = 1,
    Ga = 2,
    Cua = 3,
    Bau = 4,
    Ca = 5,
    Nai = 6,
}
