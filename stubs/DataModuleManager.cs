// Stand-in for the generated data tables: this code reads no table.
namespace DataModule
{
    public class DataModuleManager : Singleton<DataModuleManager>
    {
        public void LoadAllDataModule()
        {
        }
    }
}
