/*
 * Holds the callbacks and settings that tell the SDK how to authenticate its API clients, as a
 * record layered on SharedOptions. Callers read and set six fields through plain properties. The
 * default constructor seeds the expiry window and an error listener. The protected copy
 * constructor copies every field, so a with-expression yields a new Options that holds the same
 * delegates and objects. ToString, PrintMembers, Equals and GetHashCode each consult the base
 * record first and then add these six fields in the same order, so equal instances hash alike.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BELBEDOR.Core.Auth;

namespace BELBEDOR.Core.Services {
	/// <summary>
	///    Options to instruct the SDK on how to deal with authenticating the API clients.
	/// </summary>
	public record Options : SharedOptions
	{
		private Func<Credentials> credentialsProvider;
		private Func<string> accessTokenProvider;
		private Func<string> refreshTokenProvider;
		/// <summary>
		/// Set to 150 by the parameterless constructor; the setter applies no range check.
		/// </summary>
		private int accessExpiresWithin;
		private TokenProvider tokenProvider;
		private IAuthService.IErrorListener errorListener;


		/// <summary>
		/// Sets the Credentials provider.
		/// </summary>
		public Func<Credentials> CredentialsProvider {
			get => credentialsProvider; set => credentialsProvider = value;
		}

		/// <summary>
		/// Sets the access token provider.
		/// </summary>
		public Func<string> AccessTokenProvider {
			get => accessTokenProvider; set => accessTokenProvider = value;
		}


		/// <summary>
		/// Sets the refresh token provider.
		/// </summary>
		public Func<string> RefreshTokenProvider {
			get => refreshTokenProvider; set => refreshTokenProvider = value;
		}


		/// <summary>
		/// Sets when the access token expires
		/// </summary>
		public int AccessExpiresWithin {
			get => accessExpiresWithin; set => accessExpiresWithin = value;
		}


		/// <summary>
		/// Sets the token provider
		/// </summary>
		public TokenProvider TokenProvider {
			get => tokenProvider; set => tokenProvider = value;
		}


		/// <summary>
		/// Registers an error listener.
		/// </summary>
		public IAuthService.IErrorListener ErrorListener {
			get => errorListener; set => errorListener = value;
		}

		/// <summary>
		/// Builds text shaped like "Options { ... }"; because PrintMembers returns true, a space
		/// always comes before the closing brace.
		/// </summary>
		public override String ToString() {
			StringBuilder builder = new StringBuilder();
			builder.Append(nameof(Options));
			builder.Append(" { ");
			if (PrintMembers(builder)) builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}

		protected override bool PrintMembers(StringBuilder builder) {
			// The comma goes in only when the base wrote members, so the text never starts with a
			// stray separator. A null delegate interpolates to empty text, giving for example
			// "CredentialsProvider = , AccessTokenProvider = ...".
			if (base.PrintMembers(builder)) builder.Append(", ");
			builder.Append($"{nameof(CredentialsProvider)} = ");
			builder.Append($"{CredentialsProvider}");
			builder.Append($", {nameof(AccessTokenProvider)} = ");
			builder.Append($"{AccessTokenProvider}");
			builder.Append($", {nameof(RefreshTokenProvider)} = ");
			builder.Append($"{RefreshTokenProvider}");
			builder.Append($", {nameof(AccessExpiresWithin)} = ");
			builder.Append($"{AccessExpiresWithin}");
			builder.Append($", {nameof(TokenProvider)} = ");
			builder.Append($"{TokenProvider}");
			builder.Append($", {nameof(ErrorListener)} = ");
			builder.Append($"{ErrorListener}");
			return true;
		}

		/// <summary>
		/// Record equality compares this contract, so an Options never equals an instance whose
		/// contract is another type.
		/// </summary>
		protected override Type EqualityContract => typeof(Options);
		public override int GetHashCode() {
			// Each step multiplies the running hash and adds the next field's hash, wrapping on
			// overflow in the default unchecked context. Fields are mixed in declaration order, so
			// reordering the lines changes every hash.
			const int multiplier = -1521134295;
			int hash = base.GetHashCode();
			hash = hash * multiplier + EqualityComparer<Func<Credentials>>.Default.GetHashCode(credentialsProvider);
			hash = hash * multiplier + EqualityComparer<Func<string>>.Default.GetHashCode(accessTokenProvider);
			hash = hash * multiplier + EqualityComparer<Func<string>>.Default.GetHashCode(refreshTokenProvider);
			hash = hash * multiplier + EqualityComparer<int>.Default.GetHashCode(accessExpiresWithin);
			hash = hash * multiplier + EqualityComparer<TokenProvider>.Default.GetHashCode(tokenProvider);
			hash = hash * multiplier + EqualityComparer<IAuthService.IErrorListener>.Default.GetHashCode(errorListener);
			return hash;
		}

		public virtual bool Equals(Options other) {
			// Returns early on reference identity, then requires the base to agree. Delegates are
			// equal only when they wrap the same method and target, so two separately written
			// lambdas differ even with identical bodies.
			return (object)this == other || base.Equals(other) && EqualityComparer<Func<Credentials>>.Default.Equals(credentialsProvider, other.credentialsProvider) && EqualityComparer<Func<string>>.Default.Equals(accessTokenProvider, other.accessTokenProvider) && EqualityComparer<Func<string>>.Default.Equals(refreshTokenProvider, other.refreshTokenProvider) && EqualityComparer<int>.Default.Equals(accessExpiresWithin, other.accessExpiresWithin) && EqualityComparer<TokenProvider>.Default.Equals(tokenProvider, other.tokenProvider) && EqualityComparer<IAuthService.IErrorListener>.Default.Equals(errorListener, other.errorListener);
		}

		/// <summary>
		/// Copies references, not the objects behind them, so a copy shares its delegates, token
		/// provider and listener with the original.
		/// </summary>
		protected Options(Options original) : base(original) {
			credentialsProvider = original.credentialsProvider;
			accessTokenProvider = original.accessTokenProvider;
			refreshTokenProvider = original.refreshTokenProvider;
			accessExpiresWithin = original.accessExpiresWithin;
			tokenProvider = original.tokenProvider;
			errorListener = original.errorListener;
		}

		/// <summary>
		/// Gives a non-null error listener and an expiry window of 150 before any property is set.
		/// </summary>
		public Options() {
			accessExpiresWithin = 150;
			errorListener = new ThrowingErrorListener();
		}
	}
}
