-- Esquema de la base de datos de MeltaTor (MariaDB 10.11 / MySQL).
-- Carga: mysql -u root < db/schema.sql
CREATE DATABASE IF NOT EXISTS inventario CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE inventario;

CREATE TABLE IF NOT EXISTS almacenes (
    id_almacen INT AUTO_INCREMENT PRIMARY KEY,
    almacen VARCHAR(100) NOT NULL UNIQUE
);

INSERT IGNORE INTO almacenes (id_almacen, almacen) VALUES (1, 'MATRIZ');

CREATE TABLE IF NOT EXISTS usuarios (
    id_usuario INT AUTO_INCREMENT PRIMARY KEY,
    nombre VARCHAR(150),
    usuario VARCHAR(100) NOT NULL UNIQUE,
    password VARCHAR(255) NOT NULL,
    rol VARCHAR(30) NOT NULL DEFAULT 'USUARIO',
    almacen VARCHAR(100),
    id_almacen INT NULL,
    privilegios JSON NULL,
    ultima_conexion DATETIME NULL,
    fecha_creacion TIMESTAMP DEFAULT CURRENT_TIMESTAMP,
    activo BOOLEAN DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS productos (
    id_producto INT AUTO_INCREMENT PRIMARY KEY,
    clave_sai INT,
    clase VARCHAR(50),
    nombre VARCHAR(200) NOT NULL,
    unidad_medida VARCHAR(20),
    stock_minimo DECIMAL(12,2) NOT NULL DEFAULT 0,
    ruta_imagen VARCHAR(500) NULL,
    id_almacen INT NULL
);

CREATE TABLE IF NOT EXISTS lotes (
    id_lote INT AUTO_INCREMENT PRIMARY KEY,
    id_producto INT NOT NULL,
    numero_lote VARCHAR(100) NOT NULL,
    fecha_caducidad DATE NULL,
    stock_actual DECIMAL(12,2) NOT NULL DEFAULT 0,
    id_almacen INT NOT NULL,
    codigo_barras VARCHAR(100) NULL,
    codigo_generado TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS entradas (
    id_entrada INT AUTO_INCREMENT PRIMARY KEY,
    id_lote INT NOT NULL,
    id_almacen INT NOT NULL,
    fecha DATETIME NOT NULL,
    cantidad DECIMAL(12,2) NOT NULL
);

CREATE TABLE IF NOT EXISTS salidas (
    id_salida INT AUTO_INCREMENT PRIMARY KEY,
    id_lote INT NOT NULL,
    id_almacen INT NOT NULL,
    fecha DATETIME NOT NULL,
    cantidad DECIMAL(12,2) NOT NULL
);

CREATE TABLE IF NOT EXISTS historial_alertas (
    id INT AUTO_INCREMENT PRIMARY KEY,
    fecha_envio DATETIME NOT NULL,
    correo_destino VARCHAR(500) NOT NULL,
    asunto VARCHAR(255) NOT NULL,
    tipo_alerta VARCHAR(50) NOT NULL,
    productos_incluidos INT DEFAULT 0,
    estado VARCHAR(50) NOT NULL,
    detalles TEXT,
    adjuntos TEXT,
    usuario VARCHAR(100),
    id_almacen INT NOT NULL,
    created_at TIMESTAMP DEFAULT CURRENT_TIMESTAMP,
    INDEX idx_fecha (fecha_envio),
    INDEX idx_almacen (id_almacen)
);

CREATE TABLE IF NOT EXISTS configuracion_smtp (
    id_almacen INT PRIMARY KEY,
    correo_smtp VARCHAR(255),
    correo_destino VARCHAR(500),
    clave_smtp VARCHAR(255),
    servidor_smtp VARCHAR(255),
    puerto_smtp INT
);

CREATE TABLE IF NOT EXISTS control_alertas (
    id INT AUTO_INCREMENT PRIMARY KEY,
    id_almacen INT NOT NULL
);
