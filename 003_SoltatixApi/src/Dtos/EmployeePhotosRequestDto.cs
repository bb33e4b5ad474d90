/*
 * Holds the form files posted for employee photos; the collection is nullable, so readers must
 * handle its absence.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Soltatix.Api.Dtos;

public class EmployeePhotosRequestDto
{
    public IFormFileCollection? Files { get; set; }
}
