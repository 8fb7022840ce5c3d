/*
 * Plain login and password pair with no behaviour of its own.
 */
namespace Vue2Spa.Models {
	public class Credentials {
		public string Login { get; set; }
		public string Password { get; set; }
	}
}
