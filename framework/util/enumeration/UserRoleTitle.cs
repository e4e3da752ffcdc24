namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>
    /// Roles a user profile may hold (stored by name in USER_PROFILE.ROLES).
    /// </summary>
    public enum UserRoleTitle
    {
        /// <summary>Sees and manages the certificates of every expert.</summary>
        CertManager
    }
}
