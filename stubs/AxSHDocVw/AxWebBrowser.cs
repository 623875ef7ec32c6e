namespace AxSHDocVw
{
}
