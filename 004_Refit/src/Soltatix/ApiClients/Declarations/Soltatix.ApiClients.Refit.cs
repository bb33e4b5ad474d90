/*
 * Declares Refit HTTP clients for the Soltatix REST API, grouped by resource: authentication,
 * branches, departments, employees, NMS servers, updates and users. Refit builds each
 * implementation at run time from the route and header attributes, so the interfaces hold no
 * logic. Most methods return ApiResponse<T>, which carries the status and error alongside the
 * deserialized content instead of throwing on a non-success status. A few return the raw
 * HttpResponseMessage and leave reading the body to the caller. Every group except authentication
 * asks for a bearer Authorization header, whose token must come from the Refit settings used to
 * create the client.
 */
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;

namespace Soltatix.ApiClients.Declarations
{
    /// <summary>
    /// Only Me carries the Authorization header here, so Login can be called before any token
    /// exists.
    /// </summary>
    public interface IAuthApiClient
    {
        /// <summary>
        /// The request DTO has no [Body] attribute; Refit's default sends a lone complex argument
        /// of a POST as the serialized body.
        /// </summary>
        [Post("/Api/Auth/Login")]
        Task<ApiResponse<Soltatix.ApiProtocol.Auth.LoginResponseDto>> Login(Soltatix.ApiProtocol.Auth.LoginRequestDto request);

        [Get("/Api/Auth/Me"), Headers("Authorization: Bearer")]
        Task<ApiResponse<Soltatix.ApiProtocol.UserDtos.UserResponseDto>> Me();
    }

    /// <summary>
    /// A header attribute on the interface applies to every method it declares.
    /// </summary>
    [Headers("Authorization: Bearer")]
    public interface IBranchesApiClient
    {
        [Post("/Api/Branches")]
        Task<ApiResponse<Soltatix.ApiProtocol.Branch.BranchResponseDto>> Create([Body] Soltatix.ApiProtocol.Branch.BranchRequestDto request);

        [Get("/Api/Branches")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.Branch.BranchResponseDto>>> GetAll();

        /// <summary>
        /// The {id} placeholder is filled from the parameter of the same name, so GetById(7)
        /// requests /Api/Branches/7.
        /// </summary>
        [Get("/Api/Branches/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.Branch.BranchResponseDto>> GetById(int id);

        [Delete("/Api/Branches/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.Branch.BranchResponseDto>> Delete(int id);

        [Put("/Api/Branches/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.Branch.BranchResponseDto>> Update(int id, [Body] Soltatix.ApiProtocol.Branch.BranchRequestDto request);
    }

    [Headers("Authorization: Bearer")]
    public interface IDepartmentsApiClient
    {
        [Get("/Api/Departments")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.Department.DepartmentResponseDto>>> GetAll();

        [Get("/Api/Departments/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.Department.DepartmentResponseDto>> GetById(int id);

        [Post("/Api/Departments")]
        Task<ApiResponse<Soltatix.ApiProtocol.Department.DepartmentResponseDto>> Create([Body] Soltatix.ApiProtocol.Department.DepartmentRequestDto request);

        [Put("/Api/Departments/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.Department.DepartmentResponseDto>> Update(int id, [Body] Soltatix.ApiProtocol.Department.DepartmentRequestDto request);

        /// <summary>
        /// The reply is deserialized as object because these declarations give no type for its
        /// content.
        /// </summary>
        [Delete("/Api/Departments/{id}")]
        Task<ApiResponse<object>> Delete(int id);
    }

    [Headers("Authorization: Bearer")]
    public interface IEmployeesApiClient
    {
        [Get("/Api/Employees")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>> GetAll();

        [Get("/Api/Employees/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> GetById(int id);

        /// <summary>
        /// The arguments become query-string values, and Refit leaves out any that are null.
        /// Search(branchId: 3) requests /Api/Employees/search?branchId=3, and a call with no
        /// arguments requests the bare search path.
        /// </summary>
        [Get("/Api/Employees/search")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>> Search(
            string? fullName = null,
            int? branchId = null,
            int? departmentId = null);

        [Post("/Api/Employees")]
        Task<ApiResponse<Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> Create([Body] Soltatix.ApiProtocol.Employee.EmployeeRequestDto request);

        /// <summary>
        /// Sent as multipart/form-data, with each FileInfoPart as its own part named "files" by the
        /// alias.
        /// </summary>
        [Multipart]
        [Post("/Api/Employees/{id}/photos")]
        Task<HttpResponseMessage> UploadPhotos(int id, [AliasAs("files")] List<FileInfoPart> files);

        /// <summary>
        /// Both placeholders are bound by name, so the argument order must match employeeId then
        /// photoId.
        /// </summary>
        [Delete("/Api/Employees/{employeeId}/photos/{photoId}")]
        Task<HttpResponseMessage> DeletePhoto(int employeeId, int photoId);

        [Put("/Api/Employees/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> Update(int id, [Body] Soltatix.ApiProtocol.Employee.EmployeeRequestDto request);

        [Delete("/Api/Employees/{id}")]
        Task<ApiResponse<object>> Delete(int id);
    }

    [Headers("Authorization: Bearer")]
    public interface INmsServersApiClient
    {
        [Post("/Api/NmsServers")]
        Task<ApiResponse<Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> Create([Body] Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto request);

        [Get("/Api/NmsServers")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>> GetAll();

        [Get("/Api/NmsServers/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> GetById(int id);

        [Delete("/Api/NmsServers/{id}")]
        Task<ApiResponse<object>> Delete(int id);

        [Put("/Api/NmsServers/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> Update(int id, [Body] Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto request);

        /// <summary>
        /// A POST with no body, addressed only by the server id in the path.
        /// </summary>
        [Post("/Api/NmsServers/{id}/sync")]
        Task<ApiResponse<Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> SyncServer(int id);
    }

    [Headers("Authorization: Bearer")]
    public interface IUpdatesApiClient
    {
        [Post("/Api/Updates/check")]
        Task<ApiResponse<Soltatix.ApiProtocol.Updates.CheckForUpdateResponse>> CheckForUpdate();

        /// <summary>
        /// The raw response is returned, so the caller has to check the status itself.
        /// </summary>
        [Post("/Api/Updates/download-and-install")]
        Task<HttpResponseMessage> DownloadAndInstallUpdate();
    }

    [Headers("Authorization: Bearer")]
    public interface IUsersApiClient
    {
        [Get("/Api/Users")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.UserDtos.UserResponseDto>>> AllUsers();

        [Get("/Api/Users/{id}")]
        Task<ApiResponse<Soltatix.ApiProtocol.UserDtos.UserResponseDto>> UserById(int id);

        [Post("/Api/Users")]
        Task<ApiResponse<Soltatix.ApiProtocol.UserDtos.UserResponseDto>> CreateUser([Body] Soltatix.ApiProtocol.UserDtos.UserRequestDto request);

        [Delete("/Api/Users/{id}")]
        Task<ApiResponse<object>> DeleteUser(int id);

        [Get("/Api/Users/Permissions")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.Permission.PermissionKeyResponseDto>>> Permissions();

        [Post("/Api/Users/GivePermission")]
        Task<ApiResponse<List<Soltatix.ApiProtocol.Permission.PermissionDto>>> GivePermissions([Body] Soltatix.ApiProtocol.UserDtos.UserPermissionDto request);

        /// <summary>
        /// The permission DTO travels as the body of a DELETE request, unlike the other deletes,
        /// which carry only an id in the path.
        /// </summary>
        [Delete("/Api/Users/RemovePermission")]
        Task<HttpResponseMessage> RemovePermissions([Body] Soltatix.ApiProtocol.UserDtos.UserPermissionDto request);
    }
}
