namespace SolmeVik.Droid.Controls
{
}
