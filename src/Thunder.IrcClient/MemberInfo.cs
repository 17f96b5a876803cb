using System;

namespace Thunder.IrcClient
{
	/// <summary>
	/// A member of a channel as a names reply lists it, such as "@bob"; equal to any member of the same nick.
	/// </summary>
	public class MemberInfo : IComparable<MemberInfo>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MemberInfo"/> class.
		/// </summary>
		/// <param name="name">The name, with its @ or + prefix if it has one.</param>
		private MemberInfo(string name)
		{
			this.Name = name;
		}

		/// <summary>
		/// Gets the name as shown.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the nick, without the @ or + prefix.
		/// </summary>
		public string Nick
		{
			get { return this.Name.TrimStart('@', '+'); }
		}

		public static explicit operator MemberInfo(string name)
		{
			return new MemberInfo(name);
		}

		public int CompareTo(MemberInfo other)
		{
			return string.Compare(this.Name, other.Name, StringComparison.OrdinalIgnoreCase);
		}

		public override bool Equals(object obj)
		{
			MemberInfo other = obj as MemberInfo;

			return other != null && string.Equals(this.Nick, other.Nick, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(this.Nick);
		}

		public override string ToString()
		{
			return this.Name;
		}
	}
}
