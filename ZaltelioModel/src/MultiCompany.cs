/*
 * Plain data holder for one company: string Id, name, info and phone, plus float latitude and
 * longitude.
 */
namespace Zaltelio.Model
{
    public class MultiCompany
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Info { get; set; }
        public string Phone { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
    }
}
