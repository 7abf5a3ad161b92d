
/// <summary>
/// Holds one static flag, m_bCreateInstance, shared across the program; it starts as false.
/// </summary>
static class Module1
{
    public static bool m_bCreateInstance;
}
