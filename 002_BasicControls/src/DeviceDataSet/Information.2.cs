namespace DeviceDataSet
{
}
