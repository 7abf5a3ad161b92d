namespace OBMEVAN.Data.Model.DBModel
{
}
