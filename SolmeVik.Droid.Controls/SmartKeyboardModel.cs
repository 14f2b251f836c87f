namespace SolmeVik.Droid.Controls
{
	public class SmartKeyboardModel
	{
		string id;
		string name;
		/// <summary>
		/// Сервэрийн дахь талбарын нэр
		/// </summary>
		/// <value>The identifier.</value>
		public string Id
		{
			get { return id; }
			// The equality check only skips a redundant assignment and raises no change
			// notification.
			set { if (id != value) id = value; }
		}
		/// <summary>
		/// Харагдах талбарын нэр
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return name; }
			set { if (name != value) name = value; }
		}
	}
}
