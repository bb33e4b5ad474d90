/*
 * Implements seven Refit client interfaces by handing every call to an IRequestBuilder. Each
 * nested class keeps the HttpClient and IRequestBuilder given to its constructor. Each method puts
 * its arguments into an object array in parameter order and asks the builder for a function keyed
 * by the method name and a static list of parameter types. It then runs that function with the
 * client and the arguments, casts the returned object to the declared Task type and awaits it.
 * Each method appears twice, as a public member and as an explicit interface member, and both
 * forms pass the same name and type list.
 */
namespace Refit.Implementation
{
    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal static class GeneratedSoltatix_ApiClients
    {
        /// <summary>
        /// Initialize has an empty body. The ModuleInitializer attribute makes the runtime call it
        /// once when the module loads. The DynamicDependency attribute on it marks every member of
        /// GeneratedSoltatix_ApiClients, nested types included, as needed, so a trimming linker
        /// keeps them. No code in this class calls any nested constructor, so without this
        /// attribute a trimmer would find no static reference to those classes.
        /// </summary>
        [global::System.Runtime.CompilerServices.ModuleInitializer]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.All, typeof(global::Refit.Implementation.GeneratedSoltatix_ApiClients))]
        public static void Initialize()
        {
        }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class SoltatixApiClientsDeclarationsIAuthApiClient
            : global::Soltatix.ApiClients.Declarations.IAuthApiClient
        {
            /// <summary>
            /// Set once by the constructor and read by every method of this class. Each call asks
            /// it for the function that turns a method name, a parameter type list and argument
            /// values into a request sent over Client. Because the field is readonly, one builder
            /// serves the instance for its whole life.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <inheritdoc />
            public SoltatixApiClientsDeclarationsIAuthApiClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
               // Client is stored as given and never replaced, and there is no null check. Each
               // request function receives it as its first argument, so every request from this
               // instance goes through this client and the configuration it carries.
               Client = client;
               // These two assignments are all the constructor does. No request function is built
               // until a method is called, so creating an instance does no network work.
               this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Auth.LoginResponseDto>> Login(global::Soltatix.ApiProtocol.Auth.LoginRequestDto request)
            {
                // The array follows the parameter order of Login, here one LoginRequestDto. Slot 0
                // of this array lines up with slot 0 of ______typeParameters, and the built
                // function reads each value by its position.
                var ______arguments = new object[] { request };
                // The name "Login" and the type list together select the interface method the
                // builder describes. The type list is needed because a name alone cannot tell
                // overloads apart. The result is a delegate that takes the HttpClient and the
                // argument array and returns an object.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters);
                // The delegate returns object, so its result is cast to the exact Task type that
                // Login declares. Any other type would make the cast throw InvalidCastException.
                // Because the method is async, that exception comes out through the returned task,
                // not at the call. ConfigureAwait(false) lets the continuation run without going
                // back to the caller's synchronization context.
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Auth.LoginResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            /// <summary>
            /// Static and readonly, so this one-element array is built once per class and shared by
            /// every call. It must list the same types, in the same order, as Login's parameters.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Auth.LoginRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>> Me()
            {
                // Me has no parameters, so the argument array has length zero. The type list is
                // Array.Empty, a shared zero-length array, so this method needs no static field of
                // its own.
                var ______arguments = new object[] {  };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Me", global::System.Array.Empty<global::System.Type>());
                // The awaited ApiResponse wraps the UserResponseDto together with response details
                // such as the status code. The caller reads the body from that wrapper and does
                // not get the DTO on its own.
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Auth.LoginResponseDto>> global::Soltatix.ApiClients.Declarations.IAuthApiClient.Login(global::Soltatix.ApiProtocol.Auth.LoginRequestDto request)
            {
                // This explicit form of IAuthApiClient.Login runs when the instance is used
                // through the interface type. Code outside GeneratedSoltatix_ApiClients cannot
                // name this private class, so it reaches the instance that way. The steps match
                // the public Login, so both entry points send the same request for the same
                // argument.
                var ______arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters0);
                // Here the cast task is stored in ______result before it is awaited. The order is
                // the same as in the public form: build the function, run it, cast, then await.
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Auth.LoginResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            /// <summary>
            /// ______typeParameters0 holds the same single type as ______typeParameters. Each
            /// method keeps its own array, numbered in the order the methods appear, so changing
            /// one method's parameters means editing only the array named in its call.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Auth.LoginRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>> global::Soltatix.ApiClients.Declarations.IAuthApiClient.Me()
            {
                // The explicit Me, like the public one, boxes nothing and allocates no type array.
                // Only the zero-length argument array is created for each call.
                var ______arguments = new object[] {  };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Me", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>)______func(Client, ______arguments);
                // Awaiting inside this method, instead of returning the task, keeps any exception
                // from the builder or the cast inside the task that Me returns.
                return await ______result.ConfigureAwait(false);
            }
        }



        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class SoltatixApiClientsDeclarationsIBranchesApiClient
            : global::Soltatix.ApiClients.Declarations.IBranchesApiClient
        {
            /// <summary>
            /// Same layout as the auth client: one builder used by every method and a Client passed
            /// to every request function. Five operations appear in public and explicit form. They
            /// use eight type arrays between them, because GetAll needs none.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <inheritdoc />
            public SoltatixApiClientsDeclarationsIBranchesApiClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
               // A null builder is not caught here. It only fails when a method first calls
               // BuildRestResultFuncForMethod, and because the methods are async, that failure
               // reaches the caller through the returned task.
               Client = client;
               this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> Create(global::Soltatix.ApiProtocol.Branch.BranchRequestDto request)
            {
                // The request DTO goes into the array as is and is not checked here. A null
                // request therefore reaches the request function as a null element in slot 0.
                var ______arguments = new object[] { request };
                // The public and explicit Create pass different array fields with the same
                // contents, so the builder gets the same key either way.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Branch.BranchRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>> GetAll()
            {
                // The result is a list of BranchResponseDto inside the ApiResponse. This method
                // only forwards what the awaited task yields; it does not inspect the list, so an
                // empty result and a missing body are not told apart here.
                var ______arguments = new object[] {  };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> GetById(int id)
            {
                // The int id is boxed into the object array, and the request function reads it
                // back by position as the single int parameter. For GetById(7) the array is { 7 }
                // and the type list is { int }.
                var ______arguments = new object[] { id };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            /// <summary>
            /// This holds a single int type. GetById and Delete both take one int, but the method
            /// name is also part of the key, so the builder can still tell them apart.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> Delete(int id)
            {
                // Delete(7) passes the same boxed value and type list as GetById(7). Only the name
                // "Delete" makes the builder pick the other interface method, so this string must
                // match the interface method's name exactly.
                var ______arguments = new object[] { id };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> Update(int id, global::Soltatix.ApiProtocol.Branch.BranchRequestDto request)
            {
                // For Update(5, dto) the array is { 5, dto } and the type list is { int,
                // BranchRequestDto }. The two must stay in step, because slot 0 is read as the id
                // and slot 1 as the body DTO.
                var ______arguments = new object[] { id, request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters2);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            /// <summary>
            /// Two entries in parameter order. Swapping them without swapping the argument array
            /// would describe a signature that Update does not have.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.Branch.BranchRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> global::Soltatix.ApiClients.Declarations.IBranchesApiClient.Create(global::Soltatix.ApiProtocol.Branch.BranchRequestDto request)
            {
                // The explicit IBranchesApiClient.Create uses ______typeParameters3. Only the
                // field differs from the public Create; the key and the arguments are the same.
                var ______arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters3);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Branch.BranchRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>> global::Soltatix.ApiClients.Declarations.IBranchesApiClient.GetAll()
            {
                // The explicit GetAll also passes Array.Empty, so calls through the interface and
                // through the class share one zero-length type array.
                var ______arguments = new object[] {  };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> global::Soltatix.ApiClients.Declarations.IBranchesApiClient.GetById(int id)
            {
                // Through the interface, GetById still boxes id into a new object array on every
                // call. Only the type array is shared between calls.
                var ______arguments = new object[] { id };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters4);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> global::Soltatix.ApiClients.Declarations.IBranchesApiClient.Delete(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit Delete must name "Delete" and a one-int list, exactly like the
                // public Delete. Otherwise a call through the interface would pick a different
                // method than the same call through the class.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters5);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>> global::Soltatix.ApiClients.Declarations.IBranchesApiClient.Update(int id, global::Soltatix.ApiProtocol.Branch.BranchRequestDto request)
            {
                // The explicit Update builds { id, request } in the same order as the public one,
                // so the slots stay aligned with ______typeParameters6.
                var ______arguments = new object[] { id, request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters6);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Branch.BranchResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            /// <summary>
            /// This is the last array of the branch class. It has the same two types as
            /// ______typeParameters2 and is used only by the explicit Update.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.Branch.BranchRequestDto), };
        }



        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class SoltatixApiClientsDeclarationsIDepartmentsApiClient
            : global::Soltatix.ApiClients.Declarations.IDepartmentsApiClient
        {
            /// <summary>
            /// The department client follows the same builder and client pattern. Unlike the branch
            /// client, its Delete yields ApiResponse&lt;object&gt;, so no body type is fixed for a
            /// deletion result.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <inheritdoc />
            public SoltatixApiClientsDeclarationsIDepartmentsApiClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
               // As in the other classes, the client is kept only to be passed to the request
               // functions; this class never reads or changes it in any other way.
               Client = client;
               this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>> GetAll()
            {
                var ______arguments = new object[] {  };
                // The key here is just "GetAll" with no types, the same as the branch GetAll. The
                // key does not name the interface, so which GetAll gets built depends on the
                // builder this instance was given.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>> GetById(int id)
            {
                var ______arguments = new object[] { id };
                // ______typeParameters is this class's first array. The later ones count on from 0
                // through 6, one per method that takes parameters.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>> Create(global::Soltatix.ApiProtocol.Department.DepartmentRequestDto request)
            {
                // Create(dto) gives { dto } against { DepartmentRequestDto }. Index 0 of one array
                // pairs with index 0 of the other.
                var ______arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Department.DepartmentRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>> Update(int id, global::Soltatix.ApiProtocol.Department.DepartmentRequestDto request)
            {
                // Update takes the id first and the DTO second, the same order as in the branch
                // client. Update(3, dto) gives { 3, dto }.
                var ______arguments = new object[] { id, request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.Department.DepartmentRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> Delete(int id)
            {
                var ______arguments = new object[] { id };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters2);
                // The cast names ApiResponse<object> exactly. Task<T> is not covariant, so a task
                // of an ApiResponse with any other type argument would fail this cast with
                // InvalidCastException inside the returned task.
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>> global::Soltatix.ApiClients.Declarations.IDepartmentsApiClient.GetAll()
            {
                var ______arguments = new object[] {  };
                // The explicit GetAll builds its function from the same key as the public GetAll,
                // so both resolve to one interface method.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>> global::Soltatix.ApiClients.Declarations.IDepartmentsApiClient.GetById(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit GetById reads ______typeParameters3, which holds the same { int }
                // as ______typeParameters. Changing GetById's signature means changing both
                // arrays.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters3);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>> global::Soltatix.ApiClients.Declarations.IDepartmentsApiClient.Create(global::Soltatix.ApiProtocol.Department.DepartmentRequestDto request)
            {
                var ______arguments = new object[] { request };
                // In the explicit Create, a null request is placed in the array just as in the
                // public form. Nothing in this method rejects it.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters4);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Department.DepartmentRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>> global::Soltatix.ApiClients.Declarations.IDepartmentsApiClient.Update(int id, global::Soltatix.ApiProtocol.Department.DepartmentRequestDto request)
            {
                // Both id and request go into the array for the explicit Update. For Update(3,
                // dto) that is { 3, dto } against { int, DepartmentRequestDto }.
                var ______arguments = new object[] { id, request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters5);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Department.DepartmentResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.Department.DepartmentRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> global::Soltatix.ApiClients.Declarations.IDepartmentsApiClient.Delete(int id)
            {
                var ______arguments = new object[] { id };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters6);
                // The explicit Delete casts to the same Task<ApiResponse<object>> as the public
                // Delete. Its return type is set by the interface, so the cast must match that
                // declaration.
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(int), };
        }



        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class SoltatixApiClientsDeclarationsIEmployeesApiClient
            : global::Soltatix.ApiClients.Declarations.IEmployeesApiClient
        {
            /// <summary>
            /// The employee client has eight operations in public and explicit form: lookups, a
            /// filtered search, create, update, delete, photo upload and photo removal.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <inheritdoc />
            public SoltatixApiClientsDeclarationsIEmployeesApiClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
               // The constructor needs no ordering with other calls. Once both fields are set, any
               // method may be called, including several at once, because no method writes to
               // instance state.
               Client = client;
               this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>> GetAll()
            {
                var ______arguments = new object[] {  };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> GetById(int id)
            {
                var ______arguments = new object[] { id };
                // GetById(12) boxes 12 into { 12 } and pairs it with the one-int list in
                // ______typeParameters.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>> Search(string? fullName, int? branchId, int? departmentId)
            {
                // All three filters are nullable and any of them may be null. A null int? boxes to
                // a null reference, and one with a value boxes to a plain int. For Search(null, 3,
                // null) the array is { null, 3, null }, so the array alone cannot show each slot's
                // type; the static type list does.
                var ______arguments = new object[] { fullName, branchId, departmentId };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Search", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            /// <summary>
            /// The list says typeof(string) for the string? parameter, because nullable reference
            /// annotations are not separate runtime types. int? is Nullable&lt;int&gt;, a different
            /// runtime type from int, so it is listed as such.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(string), typeof(int?), typeof(int?), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> Create(global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto request)
            {
                // Create takes one EmployeeRequestDto; the array and the type list each have one
                // entry, at index 0.
                var ______arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> UploadPhotos(int id, global::System.Collections.Generic.List<global::Refit.FileInfoPart> files)
            {
                // The list of FileInfoPart goes into the array as one element and is not spread
                // out. UploadPhotos(4, files) gives { 4, files } no matter how many files the list
                // holds, and the function receives the whole list in slot 1.
                var ______arguments = new object[] { id, files };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("UploadPhotos", ______typeParameters2);
                // UploadPhotos resolves to the raw HttpResponseMessage, not an ApiResponse. The
                // caller owns that message, and because HttpResponseMessage is IDisposable, the
                // caller is responsible for disposing it.
                return await ((global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(int), typeof(global::System.Collections.Generic.List<global::Refit.FileInfoPart>), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> DeletePhoto(int employeeId, int photoId)
            {
                // employeeId comes first and photoId second. Both are int, so the type list { int,
                // int } cannot catch a swap: a caller passing the ids in the wrong order still
                // compiles and sends each id in the other's place.
                var ______arguments = new object[] { employeeId, photoId };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeletePhoto", ______typeParameters3);
                return await ((global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            /// <summary>
            /// Two int entries, matching DeletePhoto's two parameters in order.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(int), typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> Update(int id, global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto request)
            {
                // Update(9, dto) builds { 9, dto }. Slot 0 is the employee id and slot 1 is the
                // request body.
                var ______arguments = new object[] { id, request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters4);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> Delete(int id)
            {
                // Like the department Delete, this resolves to ApiResponse<object>, so callers can
                // read the response status without a typed body.
                var ______arguments = new object[] { id };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters5);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.GetAll()
            {
                var ______arguments = new object[] {  };
                // The explicit GetAll passes an empty argument array and Array.Empty, the same as
                // the public form.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.GetById(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit GetById uses ______typeParameters6. Its single int matches the id
                // parameter.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters6);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.Search(string? fullName, int? branchId, int? departmentId)
            {
                // Through the interface, Search boxes branchId and departmentId only when they
                // have values. A null filter becomes a null element, as in the public Search.
                var ______arguments = new object[] { fullName, branchId, departmentId };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Search", ______typeParameters7);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            /// <summary>
            /// The same three types as ______typeParameters0, in the same order; the two arrays
            /// must change together if Search's signature changes.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(string), typeof(int?), typeof(int?), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.Create(global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto request)
            {
                var ______arguments = new object[] { request };
                // The explicit Create pairs the request with ______typeParameters8, which holds
                // EmployeeRequestDto.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters8);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.UploadPhotos(int id, global::System.Collections.Generic.List<global::Refit.FileInfoPart> files)
            {
                var ______arguments = new object[] { id, files };
                // ______typeParameters9 repeats { int, List<FileInfoPart> }. The element type must
                // stay FileInfoPart, because List<FileInfoPart> and List<object> are different
                // runtime types and would not describe the same parameter.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("UploadPhotos", ______typeParameters9);
                var ______result = (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters9 = new global::System.Type[] { typeof(int), typeof(global::System.Collections.Generic.List<global::Refit.FileInfoPart>), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.DeletePhoto(int employeeId, int photoId)
            {
                var ______arguments = new object[] { employeeId, photoId };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeletePhoto", ______typeParameters10);
                // The explicit DeletePhoto also awaits a raw HttpResponseMessage, and the caller
                // owns the result here as well.
                var ______result = (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters10 = new global::System.Type[] { typeof(int), typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.Update(int id, global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto request)
            {
                var ______arguments = new object[] { id, request };
                // The explicit Update keeps the id before the request, matching
                // ______typeParameters11.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters11);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Employee.EmployeeResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters11 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.Employee.EmployeeRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> global::Soltatix.ApiClients.Declarations.IEmployeesApiClient.Delete(int id)
            {
                var ______arguments = new object[] { id };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters12);
                // The explicit Delete casts to Task<ApiResponse<object>>, the same as the public
                // Delete, and reads ______typeParameters12, the last array of this class.
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters12 = new global::System.Type[] { typeof(int), };
        }



        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class SoltatixApiClientsDeclarationsINmsServersApiClient
            : global::Soltatix.ApiClients.Declarations.INmsServersApiClient
        {
            /// <summary>
            /// The server client has SyncServer besides create, read, update and delete. SyncServer
            /// takes only an id and answers with a server DTO.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <inheritdoc />
            public SoltatixApiClientsDeclarationsINmsServersApiClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
               // Client is handed to every request function, including SyncServer's. All six
               // methods of this class send through the same HttpClient.
               Client = client;
               this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> Create(global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto request)
            {
                var ______arguments = new object[] { request };
                // Create(dto) gives { dto } against { NmsServerRequestDto } from
                // ______typeParameters.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>> GetAll()
            {
                var ______arguments = new object[] {  };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                // GetAll yields a list of NmsServerResponseDto inside the ApiResponse. No type
                // array is needed because there are no parameters.
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> GetById(int id)
            {
                var ______arguments = new object[] { id };
                // GetById(2) gives { 2 } against { int }.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> Delete(int id)
            {
                var ______arguments = new object[] { id };
                // Delete resolves to ApiResponse<object>, the same shape as the department and
                // employee deletes.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> Update(int id, global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto request)
            {
                var ______arguments = new object[] { id, request };
                // Update takes the id first and then the NmsServerRequestDto, so Update(2, dto)
                // gives { 2, dto }.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters2);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> SyncServer(int id)
            {
                var ______arguments = new object[] { id };
                // SyncServer(2) builds { 2 } with the type list { int }, the same shape as GetById
                // and Delete. Only the name "SyncServer" separates it from them.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SyncServer", ______typeParameters3);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> global::Soltatix.ApiClients.Declarations.INmsServersApiClient.Create(global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto request)
            {
                var ______arguments = new object[] { request };
                // The explicit Create matches the public one but uses ______typeParameters4.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Create", ______typeParameters4);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>> global::Soltatix.ApiClients.Declarations.INmsServersApiClient.GetAll()
            {
                var ______arguments = new object[] {  };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> global::Soltatix.ApiClients.Declarations.INmsServersApiClient.GetById(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit GetById reads ______typeParameters5; its contents match
                // ______typeParameters0.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetById", ______typeParameters5);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> global::Soltatix.ApiClients.Declarations.INmsServersApiClient.Delete(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit Delete pairs { id } with ______typeParameters6 and casts to
                // Task<ApiResponse<object>>.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Delete", ______typeParameters6);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> global::Soltatix.ApiClients.Declarations.INmsServersApiClient.Update(int id, global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto request)
            {
                var ______arguments = new object[] { id, request };
                // The explicit Update builds { id, request } against ______typeParameters7, in
                // parameter order.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Update", ______typeParameters7);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(int), typeof(global::Soltatix.ApiProtocol.NmsServer.NmsServerRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>> global::Soltatix.ApiClients.Declarations.INmsServersApiClient.SyncServer(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit SyncServer uses ______typeParameters8, the last array of this
                // class. The key is the same as the public SyncServer's, so both forms resolve to
                // one interface method.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SyncServer", ______typeParameters8);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.NmsServer.NmsServerResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(int), };
        }



        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class SoltatixApiClientsDeclarationsIUpdatesApiClient
            : global::Soltatix.ApiClients.Declarations.IUpdatesApiClient
        {
            /// <summary>
            /// The update client has two parameterless operations, so this class declares no type
            /// arrays; each call passes Array.Empty.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <inheritdoc />
            public SoltatixApiClientsDeclarationsIUpdatesApiClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
               Client = client;
               this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Updates.CheckForUpdateResponse>> CheckForUpdate()
            {
                var ______arguments = new object[] {  };
                // CheckForUpdate sends no arguments. The empty array and Array.Empty form the key
                // together with the name "CheckForUpdate".
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CheckForUpdate", global::System.Array.Empty<global::System.Type>());
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Updates.CheckForUpdateResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> DownloadAndInstallUpdate()
            {
                var ______arguments = new object[] {  };
                // This method only sends a request and returns the response message. The code
                // shown here writes nothing to disk and installs nothing.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DownloadAndInstallUpdate", global::System.Array.Empty<global::System.Type>());
                // The result is the raw HttpResponseMessage, so the caller reads its content and
                // is responsible for disposing it.
                return await ((global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Updates.CheckForUpdateResponse>> global::Soltatix.ApiClients.Declarations.IUpdatesApiClient.CheckForUpdate()
            {
                var ______arguments = new object[] {  };
                // The explicit CheckForUpdate uses the same name and empty type list as the public
                // form.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CheckForUpdate", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.Updates.CheckForUpdateResponse>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> global::Soltatix.ApiClients.Declarations.IUpdatesApiClient.DownloadAndInstallUpdate()
            {
                var ______arguments = new object[] {  };
                // The explicit DownloadAndInstallUpdate also casts to Task<HttpResponseMessage>,
                // the same as its public counterpart.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DownloadAndInstallUpdate", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
        }



        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Soltatix.ApiClientsRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class SoltatixApiClientsDeclarationsIUsersApiClient
            : global::Soltatix.ApiClients.Declarations.IUsersApiClient
        {
            /// <summary>
            /// The user client has seven operations covering user lookups, creation, deletion and
            /// permission changes.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <inheritdoc />
            public SoltatixApiClientsDeclarationsIUsersApiClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
               // No other state is set up here, so an instance can be used as soon as it is
               // constructed.
               Client = client;
               this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>> AllUsers()
            {
                var ______arguments = new object[] {  };
                // AllUsers has no parameters. It yields a list of UserResponseDto inside the
                // ApiResponse.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AllUsers", global::System.Array.Empty<global::System.Type>());
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>> UserById(int id)
            {
                var ______arguments = new object[] { id };
                // UserById(5) gives { 5 } against { int }. The name "UserById" picks this method,
                // not DeleteUser, which has the same type list.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("UserById", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>> CreateUser(global::Soltatix.ApiProtocol.UserDtos.UserRequestDto request)
            {
                var ______arguments = new object[] { request };
                // CreateUser takes a UserRequestDto and answers with a UserResponseDto; one slot
                // in each array.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateUser", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.UserDtos.UserRequestDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteUser(int id)
            {
                var ______arguments = new object[] { id };
                // DeleteUser resolves to ApiResponse<object>. Its key differs from UserById's only
                // by name.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteUser", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionKeyResponseDto>>> Permissions()
            {
                var ______arguments = new object[] {  };
                // Permissions takes no parameters and yields a list of PermissionKeyResponseDto.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Permissions", global::System.Array.Empty<global::System.Type>());
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionKeyResponseDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionDto>>> GivePermissions(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto request)
            {
                var ______arguments = new object[] { request };
                // GivePermissions and RemovePermissions both take a UserPermissionDto, but
                // GivePermissions yields a list of PermissionDto inside an ApiResponse.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GivePermissions", ______typeParameters2);
                return await ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionDto>>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto), };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> RemovePermissions(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto request)
            {
                var ______arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("RemovePermissions", ______typeParameters3);
                // RemovePermissions yields the raw HttpResponseMessage, so unlike GivePermissions,
                // the caller must read and dispose the message itself.
                return await ((global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>> global::Soltatix.ApiClients.Declarations.IUsersApiClient.AllUsers()
            {
                var ______arguments = new object[] {  };
                // The explicit AllUsers passes Array.Empty, sharing the same zero-length type
                // array as the other parameterless calls.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AllUsers", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>> global::Soltatix.ApiClients.Declarations.IUsersApiClient.UserById(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit UserById reads ______typeParameters4, which holds the same { int }
                // as ______typeParameters.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("UserById", ______typeParameters4);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>> global::Soltatix.ApiClients.Declarations.IUsersApiClient.CreateUser(global::Soltatix.ApiProtocol.UserDtos.UserRequestDto request)
            {
                var ______arguments = new object[] { request };
                // The explicit CreateUser pairs the request with ______typeParameters5.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateUser", ______typeParameters5);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Soltatix.ApiProtocol.UserDtos.UserResponseDto>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.UserDtos.UserRequestDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> global::Soltatix.ApiClients.Declarations.IUsersApiClient.DeleteUser(int id)
            {
                var ______arguments = new object[] { id };
                // The explicit DeleteUser casts to Task<ApiResponse<object>> and uses
                // ______typeParameters6.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteUser", ______typeParameters6);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(int), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionKeyResponseDto>>> global::Soltatix.ApiClients.Declarations.IUsersApiClient.Permissions()
            {
                var ______arguments = new object[] {  };
                // The explicit Permissions builds its function from the name alone plus an empty
                // type list.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("Permissions", global::System.Array.Empty<global::System.Type>());
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionKeyResponseDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionDto>>> global::Soltatix.ApiClients.Declarations.IUsersApiClient.GivePermissions(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto request)
            {
                var ______arguments = new object[] { request };
                // The explicit GivePermissions uses ______typeParameters7, which holds
                // UserPermissionDto. Its cast must name the PermissionDto list type declared by
                // the interface.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GivePermissions", ______typeParameters7);
                var ______result = (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::Soltatix.ApiProtocol.Permission.PermissionDto>>>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto), };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> global::Soltatix.ApiClients.Declarations.IUsersApiClient.RemovePermissions(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto request)
            {
                var ______arguments = new object[] { request };
                // The explicit RemovePermissions uses ______typeParameters8, the last array in
                // this class. It awaits the same raw response type as the public form.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("RemovePermissions", ______typeParameters8);
                var ______result = (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments);
                return await ______result.ConfigureAwait(false);
            }
            private static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::Soltatix.ApiProtocol.UserDtos.UserPermissionDto), };
        }
    }
}
