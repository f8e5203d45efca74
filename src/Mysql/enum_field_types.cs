/*
 * Field type codes numbered 0 to 14 in the order listed, then from 0xf7 upward.
 */
namespace Mysql
{
    enum enum_field_types
    {
        FIELD_TYPE_DECIMAL,
        FIELD_TYPE_TINY,
        FIELD_TYPE_SHORT,
        FIELD_TYPE_LONG,
        FIELD_TYPE_FLOAT,
        FIELD_TYPE_DOUBLE,
        FIELD_TYPE_NULL,
        FIELD_TYPE_TIMESTAMP,
        FIELD_TYPE_LONGLONG,
        FIELD_TYPE_INT24,
        FIELD_TYPE_DATE,
        FIELD_TYPE_TIME,
        FIELD_TYPE_DATETIME,
        FIELD_TYPE_YEAR,
        FIELD_TYPE_NEWDATE,
        /// <summary>
        /// The members after this one continue from here: FIELD_TYPE_SET is 0xf8 and
        /// FIELD_TYPE_GEOMETRY is 0xff.
        /// </summary>
        FIELD_TYPE_ENUM=0xf7,
        FIELD_TYPE_SET,
        FIELD_TYPE_TINY_BLOB,
        FIELD_TYPE_MEDIUM_BLOB,
        FIELD_TYPE_LONG_BLOB,
        FIELD_TYPE_BLOB,
        FIELD_TYPE_VAR_STRING,
        FIELD_TYPE_STRING,
        FIELD_TYPE_GEOMETRY
    }
}
