namespace SyvoMex.Model.Users
{
    /// <summary>
    /// Role of a user, which decides what the applications show and allow
    /// </summary>
    public enum EnuUserType
    {
        /// <summary>
        /// No user signed in (anonymous, not authenticated)
        /// </summary>
        None,

        /// <summary>
        /// Basic user
        /// </summary>
        User,

        /// <summary>
        /// User with some extra rights
        /// </summary>
        user_plus,

        /// <summary>
        /// Client company
        /// </summary>
        client,

        /// <summary>
        /// User of a client company
        /// </summary>
        COMPANY_USER,

        /// <summary>
        /// Viewer: reads only
        /// </summary>
        VIEWER,

        /// <summary>
        /// Operator
        /// </summary>
        OPERATOR,

        /// <summary>
        /// Research and development operator
        /// </summary>
        OPERATOR_R_D,

        /// <summary>
        /// Production staff
        /// </summary>
        Production,

        /// <summary>
        /// Production supervisor
        /// </summary>
        Supervisor,

        /// <summary>
        /// Manager
        /// </summary>
        Manager,

        /// <summary>
        /// Design and manufacturing validation
        /// </summary>
        DamValidation,

        /// <summary>
        /// Manufacturer (maker, factory, contract manufacturer)
        /// </summary>
        Manufacturer,

        /// <summary>
        /// Support and service
        /// </summary>
        Support,

        /// <summary>
        /// Analyst
        /// </summary>
        Analyst,

        /// <summary>
        /// Analyst with extended rights
        /// </summary>
        SuperAnalyst,

        /// <summary>
        /// Moderator
        /// </summary>
        MODERATOR,

        /// <summary>
        /// Engineer
        /// </summary>
        Engineer,

        /// <summary>
        /// Developer
        /// </summary>
        Developer,

        /// <summary>
        /// Administrator
        /// </summary>
        Administrator,

        /// <summary>
        /// Super administrator (root)
        /// </summary>
        Superuser
    }
}
