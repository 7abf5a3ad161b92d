namespace OBMEVAN.Data.Utils
{
}
