namespace obteNix
{
}
